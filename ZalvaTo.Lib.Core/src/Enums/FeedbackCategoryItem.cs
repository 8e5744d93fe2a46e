/*
 * Feedback categories whose EnumMember values are readable labels, such as Sign-In for SignIn.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum FeedbackCategoryItem
    {
        /// <summary>
        /// Value 0 is labelled as the prompt to pick a category, so it is also what an unset field
        /// holds.
        /// </summary>
        [EnumMember(Value = "Select a Category (Optional)")]
        SelectACategoryOptional,
        [EnumMember(Value = "Sign-In")]
        SignIn,
        [EnumMember(Value = "Payment")]
        Payment,
        [EnumMember(Value = "Performance")]
        Performance,
        [EnumMember(Value = "Troubleshooting")]
        Troubleshooting,
        [EnumMember(Value = "Features")]
        Features,
        [EnumMember(Value = "Design")]
        Design,
        [EnumMember(Value = "Other")]
        Other
    }
}
