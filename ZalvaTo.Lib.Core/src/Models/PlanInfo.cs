/*
 * Describes a plan offer with cost, sort order, grouping, copy text and two description lists. The
 * scalar fields are nullable, so absent values stay null rather than zero or false.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PlanInfo
    {
        public bool? Active { get; set; }
        /// <summary>
        /// planId fills Type through the project's null-check converter rather than
        /// StringEnumConverter.
        /// </summary>
        [JsonProperty("planId")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public PlanType? Type { get; set; }
        public decimal? PlanBundledCost {get; set;}
        public decimal? PlanCost {get; set;}
        public int? SortOrder {get; set;}
        public List<PlanDescriptionComponent> ChangePlanDescription {get; set; }
        public List<PlanDescriptionComponent> PlanDetailsDescription {get; set; }
        public string PlanCopyText {get; set; }
        public string PlanGroupedCopyText {get; set; }
        public string PlanGroup {get; set; }
    }
}
