/*
 * The detailed usage records for one billing cycle, with a total count.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
namespace ZalvaTo.Lib.Core.Models
{
    public class UsageDetails
    {
        public DateTime CycleStartDate { get; set; }

        public DateTime CycleEndDate { get; set; }

        public int TotalCount { get; set; }

        /// <summary>
        /// Filled from the JSON key "detailRecords".
        /// </summary>
        [JsonProperty("detailRecords")]
        public List<UsageDetailRecord> CycleDetailRecords { get; set; }
    }
}
