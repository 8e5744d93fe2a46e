/*
 * Contact preference: email, text, or both combined in one member.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ContactMethod
    {
        Email,
        Text,
        TextAndEmail
    }
}
