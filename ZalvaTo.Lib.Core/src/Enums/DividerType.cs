/*
 * Divider style: none, indented on one side or both, or full width.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum DividerType
    {
        NoDivider,
        LeftIndented,
        RightIndented,
        BothIndented,
        FullDivider
    }
}
