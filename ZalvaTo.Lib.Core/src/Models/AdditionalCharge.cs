/*
 * One tax or fee on a statement; its charge keys match CreditCharge's, and chargeType arrives as
 * an enum name.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class AdditionalCharge
    {
        [JsonProperty("chargeAmount")]
        public decimal Amount { get; set; }

        /// <summary>
        /// Unlike CreditCharge, this sort order is bound to the lowercase sortOrder key.
        /// </summary>
        [JsonProperty("sortOrder")]
        public int SortOrder { get; set; }

        [JsonProperty("chargeDescription")]
        public string ChargeDescription { get; set; }

        [JsonProperty("chargeDetails")]
        public string ChargeDetails { get; set; }

        [JsonProperty("chargeType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OtherChargeType Type { get; set; }
    }
}
