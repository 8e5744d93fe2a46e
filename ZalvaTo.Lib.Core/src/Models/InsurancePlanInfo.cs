/*
 * Describes an insurance plan; the JSON id field lands in PlanTier rather than in a property named
 * Id.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class InsurancePlanInfo
    {
        [JsonProperty("id")]
        public string PlanTier { get; set; }
        public string Name { get; set; }
        public decimal Cost { get; set; }
    }
}
