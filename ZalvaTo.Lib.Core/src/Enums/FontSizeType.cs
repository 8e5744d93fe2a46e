/*
 * Font size choice: Regular, which is the zero default, or Small.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum FontSizeType
    {
        Regular,
        Small
    }
}
