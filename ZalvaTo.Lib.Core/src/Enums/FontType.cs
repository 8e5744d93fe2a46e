/*
 * Font weight choice: Regular, which is the zero default, or Bold.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum FontType
    {
        Regular,
        Bold
    }
}
