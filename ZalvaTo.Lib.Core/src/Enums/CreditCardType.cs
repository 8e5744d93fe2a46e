/*
 * Card brands with Unknown as value 0. Only AmericanExpress maps to a spaced wire string.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum CreditCardType
    {
        Unknown,
        Visa,
        MasterCard,
        Discover,
        [EnumMember(Value = "American Express")]
        AmericanExpress
    }
}
