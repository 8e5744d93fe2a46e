/*
 * Describes one device on a line as a settable data object: identity and hardware details,
 * promotion and financing amounts, flags, and two status enums. Newtonsoft uses the property names
 * as the JSON keys, because there are no JsonProperty attributes.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class Device
    {
        public string DeviceId { get; set; }
        public string LineName { get; set; }
        public string LineId { get; set; }
        public string LineNumber { get; set; }
        public string Brand { get; set; }
        public string Model { get; set; }
        public string Color { get; set; }
        public string Capacity { get; set; }
        public string IMEI { get; set; }
        public string ImageUrl { get; set; }
        public string PromotionName { get; set; }
        public string PromotionDescription { get; set; }
        public bool Active { get; set; }
        public bool Insured { get; set; }
        public bool Financed { get; set; }
        public bool HasPromotion { get; set; }
        public bool IsBYOD { get; set; }
        public bool Is5G { get; set; }
        /// <summary>
        /// Balances, payments, discounts and price are decimal so that currency amounts keep exact
        /// cents.
        /// </summary>
        public decimal RemainingBalance { get; set; }
        public decimal RemainingBalanceEU { get; set; }
        public decimal MonthlyDevicePayment { get; set; }
        public decimal PromotionDiscount { get; set; }
        public decimal Price { get; set; }
        public int RemainingPaymentCount { get; set; }
        /// <summary>
        /// StringEnumConverter writes the activation status as its enum name rather than its
        /// number, and reads that name back.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationStatusType ActivationStatus { get; set; }
        /// <summary>
        /// Upgrade eligibility goes through the project's own converter rather than
        /// StringEnumConverter.
        /// </summary>
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public UpgradeEligibilityStatusType UpgradeEligibilityStatus { get; set; }


    }
}
