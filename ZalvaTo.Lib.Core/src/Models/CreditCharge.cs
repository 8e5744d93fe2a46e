/*
 * A credit on a statement; its keys match AdditionalCharge, so one charge shape can fill either
 * type.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class CreditCharge
    {
        [JsonProperty("chargeDescription")]
        public string Description { get; set; }

        [JsonProperty("chargeDetails")]
        public string Detail { get; set; }

        [JsonProperty("chargeAmount")]
        public decimal Amount { get; set; }

        [JsonProperty("chargeType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OtherChargeType Type { get; set; }

        /// <summary>
        /// Bound by its own name, SortOrder, with no JsonProperty.
        /// </summary>
        public int SortOrder { get; set; }
    }
}
