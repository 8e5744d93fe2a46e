/*
 * A plan the line can move to, with pending-change and locked flags.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class AvailablePlanSummary
    {
        /// <summary>
        /// Without StringEnumConverter, this plan type is written as a number.
        /// </summary>
        [JsonProperty("planId")]
        public PlanType Type { get; set; }

        [JsonProperty("planName")]
        public string Name { get; set; }

        [JsonProperty("pendingRatePlanChange")]
        public bool IsPendingPlanChange { get; set; }

        public bool IsLocked { get; set; }
    }
}
