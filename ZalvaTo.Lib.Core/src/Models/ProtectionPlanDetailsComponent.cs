/*
 * One ordered piece of a protection plan's description: its text, its kind and an optional link.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Enums;
namespace ZalvaTo.Lib.Core.Models
{
    public class ProtectionPlanDetailsComponent
    {
        public string ComponentText { get; set; }

        [JsonConverter(typeof(StringToEnumWithNullCheckConverter))]
        public ComponentType ComponentType { get; set; }

        public int SortOrder { get; set; }

        /// <summary>
        /// Filled from the JSON key "componentHref", not "linkUrl".
        /// </summary>
        [JsonProperty("componentHref")]
        public string LinkUrl { get; set; }
    }
}
