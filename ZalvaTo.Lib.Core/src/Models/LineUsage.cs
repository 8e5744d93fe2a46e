/*
 * Maps one line's usage from JSON: identity, plan, minute and message totals, data used and its
 * cost.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class LineUsage
    {
        public string LineId { get; set; }
        public string LineNumber { get; set; }
        public string LineName { get; set; }
        /// <summary>
        /// planId arrives as a PlanType member name, and dataTotal below fills TotalGigabytesUsed.
        /// </summary>
        [JsonProperty("planId")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlanType Type { get; set; }
        public string PlanName { get; set; }
        public int MinutesTotal { get; set; }
        public int MessagesTotal { get; set; }
        [JsonProperty("dataTotal")]
        public double TotalGigabytesUsed { get; set; }
        public decimal DataCost { get; set; }
    }
}
