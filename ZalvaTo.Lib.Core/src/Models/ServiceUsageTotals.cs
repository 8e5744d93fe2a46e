/*
 * Splits a line's usage totals into domestic, international long distance (JSON "ild") and
 * international roaming (JSON "roaming").
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class ServiceUsageTotals
    {
        public UsageTotals Domestic { get; set; }

        [JsonProperty("ild")]
        public UsageTotals InternationalLongDistance { get; set; }

        [JsonProperty("roaming")]
        public UsageTotals InternationalRoaming { get; set; }
    }
}
