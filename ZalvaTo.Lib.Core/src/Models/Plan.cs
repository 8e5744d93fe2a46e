/*
 * Describes a plan and its pricing, and can nest the other plans on offer in AvailablePlans.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class Plan
    {
        public string Name { get; set; }
        public decimal Cost { get; set; }
        public decimal PricePerData { get; set; }
        public bool IsLocked { get; set; }
        public string Description { get; set; }
        public List<Plan> AvailablePlans { get; set; }
        /// <summary>
        /// The pendingRatePlanChange field maps to IsPendingPlanChange.
        /// </summary>
        [JsonProperty("pendingRatePlanChange")]
        public bool IsPendingPlanChange { get; set; }
        /// <summary>
        /// Id is read by PlanType member name into Type.
        /// </summary>
        [JsonProperty("Id")]
        [JsonConverter(typeof(StringEnumConverter))]
        public PlanType Type { get; set; }
        public bool IsUpgrade { get; set; }
        public decimal LastBilledPlanAmount { get; set; }
        public decimal PlanChangePrice { get; set; }
    }
}
