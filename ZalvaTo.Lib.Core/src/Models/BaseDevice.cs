/*
 * Describes a device on an account line as the JSON delivers it: identity and model, order and
 * tracking data, promotion, financing balances and payment counts, insurance, upgrade eligibility
 * and activation type. The line name is kept URL-encoded in a private property and decoded by
 * LineName on each read. Enums are bound differently: device type, OS and activation type use
 * StringEnumConverter, while upgrade eligibility goes through StringToEnumWithNullCheckConverter.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
using System.Web;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class BaseDevice
    {
        [JsonProperty("deviceId")]
        public string DeviceId { get; set; }

        [JsonProperty("lineName")]
        private string _lineName { get; set; }
        public string LineName
        {
            // A stored "Kid%27s+Tablet" reads back as "Kid's Tablet".
            get => HttpUtility.UrlDecode(_lineName);
            set => _lineName = value;
        }

        [JsonProperty("lineId")]
        public string LineId { get; set; }

        [JsonProperty("lineNumber")]
        public string LineNumber { get; set; }

        [JsonProperty("brand")]
        public string Brand { get; set; }

        [JsonProperty("model")]
        public string Model { get; set; }

        [JsonProperty("color")]
        public string Color { get; set; }

        [JsonProperty("capacity")]
        public string Capacity { get; set; }

        [JsonProperty("imei")]
        public string IMEI { get; set; }
        
        [JsonProperty("imageUrl")]
        public string ImageUrl { get; set; }

        [JsonProperty("promotionId")]
        public string PromotionId { get; set; }

        [JsonProperty("promotionName")]
        public string PromotionName { get; set; }

        [JsonProperty("promotionDescription")]
        public string PromotionDescription { get; set; }

        [JsonProperty("promotionTermsAndConditions")]
        public string PromotionTermsAndConditions { get; set; }

        [JsonProperty("orderNumber")]
        public string OrderNumber { get; set; }

        [JsonProperty("trackingUrl")]
        public string TrackingUrl { get; set; }

        [JsonProperty("orderStatus")]
        public string OrderStatus { get; set; }


        /// <summary>
        /// These flags are plain bools, so a missing key reads as false rather than unknown.
        /// </summary>
        [JsonProperty("active")]
        public bool Active { get; set; }


        [JsonProperty("insured")]
        public bool Insured { get; set; }


        [JsonProperty("financed")]
        public bool Financed { get; set; }

        [JsonProperty("hasPromotion")]
        public bool HasPromotion { get; set; }


        [JsonProperty("isBYOD")]
        public bool IsBYOD { get; set; }

        [JsonProperty("is5G")]
        public bool Is5G { get; set; }

        [JsonProperty("callToActivate")]
        public bool CallToActivate { get; set; }

        /// <summary>
        /// Money values use decimal, avoiding binary rounding of cents.
        /// </summary>
        [JsonProperty("remainingBalance")]
        public decimal RemainingBalance { get; set; }

        [JsonProperty("remainingBalanceEU")]
        public decimal RemainingBalanceEU { get; set; }

        [JsonProperty("monthlyDevicePayment")]
        public decimal MonthlyDevicePayment { get; set; }

        [JsonProperty("promotionDiscount")]
        public decimal PromotionDiscount { get; set; }

        [JsonProperty("price")]
        public decimal Price { get; set; }

        /// <summary>
        /// Term length is a decimal while the remaining payment count and percent paid are whole
        /// numbers.
        /// </summary>
        [JsonProperty("termLength")]
        public decimal TermLength { get; set; }

        [JsonProperty("remainingPaymentCount")]
        public int RemainingPaymentCount { get; set; }

        [JsonProperty("percentPaid")]
        public int PercentPaid { get; set; }

        /// <summary>
        /// Non-nullable, so an absent deliveryDate leaves DateTime's default value.
        /// </summary>
        [JsonProperty("deliveryDate")]
        public DateTime DeliveryDate { get; set; }

        [JsonProperty("deviceType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PhysicalDeviceType PhysicalDeviceType { get; set; }

        [JsonProperty("deviceOS")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceOSType DeviceOS { get; set; }

        [JsonProperty("insurancePlan")]
        public InsurancePlanInfo InsurancePlanInfo{ get; set; }

        /// <summary>
        /// No JsonProperty, so this binds to the UpgradeEligibilityStatus key by name.
        /// </summary>
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public UpgradeEligibilityStatusType UpgradeEligibilityStatus { get; set; }

        /// <summary>
        /// Nullable, so it stays null when the key is missing or null instead of defaulting to
        /// zero.
        /// </summary>
        [JsonProperty("activationType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public ActivationType? ActivationType { get; set; }
    }

}
