/*
 * A carrier entry as a name and value pair from the JSON.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class Carriers
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
