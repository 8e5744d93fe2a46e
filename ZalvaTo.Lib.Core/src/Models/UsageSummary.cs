/*
 * Usage for every line in one billing cycle.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class UsageSummary
    {
        public DateTime CycleStartDate { get; set; }

        public DateTime CycleEndDate { get; set; }

        /// <summary>
        /// Filled from the singular JSON key "lineUsage".
        /// </summary>
        [JsonProperty("lineUsage")]
        public List<LineUsage> LineUsages { get; set; }
    }
}
