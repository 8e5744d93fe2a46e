/*
 * Lists campaign kinds. Every member carries an EnumMember value equal to its own name, so the
 * string form is set by the attribute and not by the member name. Renaming a member keeps its wire
 * string only while the attribute is left unchanged.
 */
using System.Runtime.Serialization;

namespace ZalvaTo.Lib.Core.Enums
{
    public enum CampaignType
    {
        [EnumMember(Value = "CSAT")]
        CSAT,
        [EnumMember(Value = "GUIDED_TOUR")]
        GUIDED_TOUR,
        [EnumMember(Value = "GUIDED_TOUR_BANNER")]
        GUIDED_TOUR_BANNER,
        /// <summary>
        /// The four NAME_ members differ only by invalid, missing or annual and by identity or
        /// account contact. Keep each name in step with its wire string.
        /// </summary>
        [EnumMember(Value = "NAME_INVALID_IDENTITY_CONTACT")]
        NAME_INVALID_IDENTITY_CONTACT,
        [EnumMember(Value = "NAME_MISSING_IDENTITY_CONTACT")]
        NAME_MISSING_IDENTITY_CONTACT,
        [EnumMember(Value = "NAME_INVALID_ACCOUNT_CONTACT")]
        NAME_INVALID_ACCOUNT_CONTACT,
        [EnumMember(Value = "NAME_ANNUAL_IDENTITY_CONTACT")]
        NAME_ANNUAL_IDENTITY_CONTACT,
        [EnumMember(Value = "SECURITY_QUESTION_AND_ANSWER")]
        SECURITY_QUESTION_AND_ANSWER,
        [EnumMember(Value = "BILL_AUTOPAY")]
        BILL_AUTOPAY,
        [EnumMember(Value = "BILL_DELIVERY_METHOD")]
        BILL_DELIVERY_METHOD,
        [EnumMember(Value = "CUSTOMIZE_WIFI_INIT")]
        CUSTOMIZE_WIFI_INIT,
        [EnumMember(Value = "CUSTOMIZE_WIFI_REPEAT")]
        CUSTOMIZE_WIFI_REPEAT,
        [EnumMember(Value = "INVALID_CONTACT_INFO_IDENTITY")]
        INVALID_CONTACT_INFO_IDENTITY
    }
}
