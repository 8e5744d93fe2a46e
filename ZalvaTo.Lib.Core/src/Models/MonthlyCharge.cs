/*
 * Maps one monthly charge line from JSON: two enum IDs, amounts, proration, sort order and display
 * text. The enum IDs go through the project's StringToEnumWithNullCheckConverter rather than
 * StringEnumConverter.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class MonthlyCharge
    {
        [JsonProperty("prorated")]
        public bool Prorated { get; set; }
        [JsonProperty("chargeId")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public ChargeId ChargeId { get; set; }
        /// <summary>
        /// chargeTypeId feeds this enum, while the similarly named chargeType field feeds
        /// ChargeDescription as plain text, so the two JSON names must be kept apart.
        /// </summary>
        [JsonProperty("chargeTypeId")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public ChargeType ChargeType { get; set; }
        [JsonProperty("chargeAmount")]
        public decimal ChargeAmount { get; set; }
        [JsonProperty("totalChargeAmount")]
        public decimal TotalChargeAmount { get; set; }
        [JsonProperty("sortOrder")]
        public int SortOrder { get; set; }
        [JsonProperty("chargeType")]
        public string ChargeDescription { get; set; }
        [JsonProperty("chargeDetails")]
        public string ChargeDetails { get; set; }
        /// <summary>
        /// The financedDeviceDetail field maps to DeviceDescription.
        /// </summary>
        [JsonProperty("financedDeviceDetail")]
        public string DeviceDescription { get; set; }
        /// <summary>
        /// event bridge total charge text display
        /// </summary>
        [JsonProperty("totalChargeLabel")]
        public string TotalChargeText { get; set; }
        /// <summary>
        /// event bridge total charge text unit descriptor i.e "/mo.,"
        /// </summary>
        [JsonProperty("totalChargeUnit")]
        public string TotalChargeUnit { get; set; }
    }
}
