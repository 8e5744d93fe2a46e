/*
 * Supplies the error text shown when a text input fails validation, with one nested static class
 * per input field, each usually holding a message for a pattern mismatch and one for an empty
 * entry. The values are static readonly fields, so each is read from LocalizedStrings once, when
 * its nested class is first used, and keeps that text afterwards even if the resources would later
 * return something else.
 */
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class TextInputValidationErrorMessages
    {
        public static class ZipCode
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_Zip_Code_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_Zip_Code_Empty;
        }

        /// <summary>
        /// Unlike the other groups, the expiration date has no empty-entry message; its second
        /// message covers the Expired case instead.
        /// </summary>
        public static class CCExpDate
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_CC_Expiration_Date_BadRegex;
            public static readonly string Expired = LocalizedStrings.Validation_CC_Expiration_Date_Expired;
        }

        public static class CCSecurityCode
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_CC_Security_Code_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_CC_Security_Code_Empty;
        }

        public static class CCNumber
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_CC_Number_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_CC_Number_Empty;
        }

        public static class State
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_State_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_State_Empty;
        }

        public static class PhoneNumber
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_Number_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_Number_Empty;
        }

        public static class SSN
        {
            public static readonly string BadRegex = LocalizedStrings.Validation_SSN_BadRegex;
            public static readonly string NothingEntered = LocalizedStrings.Validation_SSN_BadRegex;
        }
        public static class TINorEIN
        {
            /// <summary>
            /// These two messages are fixed English literals rather than LocalizedStrings lookups,
            /// so they stay the same whatever the resource culture is.
            /// </summary>
            public static readonly string BadRegex = "Please enter a 9 digit TIN or EIN.";
            public static readonly string NothingEntered = "Please enter a TIN or EIN.";
        }
    }
}
