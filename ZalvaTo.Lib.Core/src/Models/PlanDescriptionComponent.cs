/*
 * Holds one piece of plan description text with an optional type and sort order; both stay null
 * when absent.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class PlanDescriptionComponent
    {
        public string ComponentText { get; set; }
        [JsonProperty("componentType")]
        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public ComponentType? ComponentType { get; set; }
        public int? SortOrder { get; set; }
    }
}
