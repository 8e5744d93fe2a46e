namespace ZalvaTo.Lib.Core.Enums
{
    /// <summary>
    /// Named text colors.
    /// </summary>
    public enum TextColorType
    {
        Default,
        Black,
        Green,
        Red,
        Grey,
        LightGrey,
        Blue,
        DarkBlue,
        White,
        Yellow,
        BorderlessButton
    }
}
