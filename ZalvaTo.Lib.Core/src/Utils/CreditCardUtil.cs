/*
 * Resolves display data for a card type, such as an image asset name, an accessibility label or
 * label text, by indexing static dictionaries keyed by CreditCardType. It also treats the Unknown
 * type as invalid card information. Each lookup method uses the dictionary indexer directly, so a
 * type with no entry throws KeyNotFoundException. The dictionaries shown each cover
 * AmericanExpress, Discover, MasterCard, Visa and Unknown.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class CreditCardUtil
    {
        public static bool IsCreditCardInformationInvalid(CreditCardType? creditCardType)
        {
            // A null type counts as valid here; only a present value equal to Unknown returns
            // true.
            if (!creditCardType.HasValue)
            {
                return false;
            }

            return creditCardType == CreditCardType.Unknown;
        }

        public static string DeterminePaymentImageName(CreditCardType creditCardType)
        {
            // Unknown maps to the blank payment image, so it resolves instead of throwing.
            return CreditCardTypeToImageNameLookup[creditCardType];
        }

        public static string DeterminePaymentImageAccessibilityLabel(CreditCardType creditCardType)
        {
            return CreditCardTypeToImageAccessibilityLabelLookup[creditCardType];
        }

        public static string DetermineCreditCardLabel(CreditCardType type)
        {
            return CreditCardTypeToLabelText[type];
        }

        /// <summary>
        /// Readonly only fixes the field reference; any caller can still add, remove or change
        /// entries in these public dictionaries.
        /// </summary>
        public static readonly Dictionary<CreditCardType, string> CreditCardTypeToImageNameLookup = new Dictionary<CreditCardType, string> {
            { CreditCardType.AmericanExpress, "payment_american_express" },
            { CreditCardType.Discover, "payment_discover" },
            { CreditCardType.MasterCard, "payment_mastercard" },
            { CreditCardType.Visa, "payment_visa" },
            { CreditCardType.Unknown, "payment_blank" },
        };

        /// <summary>
        /// Unknown uses the generic unknown-card label, the same string the two text tables below
        /// use for Unknown.
        /// </summary>
        public static readonly Dictionary<CreditCardType, string> CreditCardTypeToImageAccessibilityLabelLookup = new Dictionary<CreditCardType, string>
        {
            { CreditCardType.AmericanExpress, LocalizedStrings.Accessibility_AmericanExpress },
            { CreditCardType.Discover, LocalizedStrings.Accessibility_Discover },
            { CreditCardType.MasterCard, LocalizedStrings.Accessibility_Mastercard },
            { CreditCardType.Visa, LocalizedStrings.Accessibility_Visa },
            { CreditCardType.Unknown, LocalizedStrings.CreditCard_Unknown_Label },
        };

        /// <summary>
        /// No method in this class reads this table. It differs from CreditCardTypeToLabelText only
        /// in the resource chosen for each known type.
        /// </summary>
        public static readonly Dictionary<CreditCardType, string> CreditCardTypeToText = new Dictionary<CreditCardType, string>
        {
            { CreditCardType.AmericanExpress, LocalizedStrings.CreditCard_Amex },
            { CreditCardType.Discover, LocalizedStrings.CreditCard_Discover },
            { CreditCardType.MasterCard, LocalizedStrings.CreditCard_MasterCard },
            { CreditCardType.Visa, LocalizedStrings.CreditCard_Visa },
            { CreditCardType.Unknown, LocalizedStrings.CreditCard_Unknown_Label },
        };

        public static readonly Dictionary<CreditCardType, string> CreditCardTypeToLabelText = new Dictionary<CreditCardType, string>
        {
            { CreditCardType.AmericanExpress, LocalizedStrings.CreditCard_Amex_Label },
            { CreditCardType.Discover, LocalizedStrings.CreditCard_Discover_Label },
            { CreditCardType.MasterCard, LocalizedStrings.CreditCard_MasterCard_Label },
            { CreditCardType.Visa, LocalizedStrings.CreditCard_Visa_Label },
            { CreditCardType.Unknown, LocalizedStrings.CreditCard_Unknown_Label },
        };
    }
}
