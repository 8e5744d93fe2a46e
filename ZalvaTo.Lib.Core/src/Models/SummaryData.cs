/*
 * Totals for one kind of activity: total length, data unit, per-unit cost and overall cost.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class SummaryData
    {
        /// <summary>
        /// The activity type is held as the enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SummaryActivityType ActivitySummaryType { get; set; }

        public double TotalActivityLength { get; set; }

        public string DataUsageUnit { get; set; }

        public double Cost { get; set; }

        public double TotalCost { get; set; }
    }
}
