/*
 * Maps the JSON dataUsageSummaries array onto a list of UsageSummary models.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class UsageDTO
    {
        [JsonProperty("dataUsageSummaries")]
        public List<UsageSummary> UsageSummaries { get; set; }
    }
}
