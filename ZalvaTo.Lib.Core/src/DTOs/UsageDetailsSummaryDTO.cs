/*
 * Maps the JSON byPlanType array onto a list of per-plan-type usage summaries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class UsageDetailsSummaryDTO
    {
        [JsonProperty("byPlanType")]
        public List<UsagePlanSummary> UsageDetailsSummary { get; set; }
    }
}
