/*
 * Lists the text color names a view can request. Default is first, so it is the zero value an
 * unset field gets.
 */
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
        BorderlessButton,
        Invert,
        Accent,
        QUATERNARY,
        AlternativeColor,
        Success,
        Alert,
        /// <summary>
        /// Underscored names are kept as written, so any text parsed into these members must
        /// include the underscores.
        /// </summary>
        Feedback_Text_Brand,
        Feedback_Text_Helper,
        Feedback_Text_Loud,
        Feedback_Text_Negative,
        Ok,
        Alternate,
        Feedback_Text_Primary
    }
}
