/*
 * Describes one protection plan offer: its id and type, marketing copy, ordered detail components,
 * cost, target device OS, whether it is active, and its sort position.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Models
{
    public class SMPPInfo
    {
        public string PlanId { get; set; }

        /// <summary>
        /// The plan type is read and written as the enum name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public InsuranceType PlanType { get; set; }

        public string PlanCopyText { get; set; }

        public List<ProtectionPlanDetailsComponent> PlanDetailsDescription { get; set; }

        public decimal PlanCost { get; set; }

        /// <summary>
        /// Filled from the JSON key "deviceOS" and held as the enum name.
        /// </summary>
        [JsonProperty("deviceOS")]
        [JsonConverter(typeof(StringEnumConverter))]
        public DeviceOSType DeviceOs { get; set; }

        public bool Active { get; set; }

        public int SortOrder { get; set; }
    }
}
