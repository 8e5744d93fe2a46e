/*
 * Horizontal position, with Middle as the zero default.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PositionType
    {
        Middle,
        Left,
        Right
    }
}
