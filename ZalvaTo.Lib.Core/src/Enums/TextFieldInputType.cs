/*
 * Input kind for a text field: plain text, phone number or number.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum TextFieldInputType
    {
        PlainText,
        PhoneNumber,
        Number
    }
}
