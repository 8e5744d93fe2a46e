/*
 * A label and integer value pair offered as a data alert threshold choice.
 */
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class DataTierOption
    {
        [JsonProperty("label")]
        public string DisplayText { get; set; }

        [JsonProperty("value")]
        public int OptionValue { get; set; }
    }
}
