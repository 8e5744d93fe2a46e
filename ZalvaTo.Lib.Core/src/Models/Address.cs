/*
 * Plain postal address whose properties map to lowercase keys; every part, including zip, stays a
 * string, so leading zeros in a zip survive.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace ZalvaTo.Lib.Core.Models
{
    public class Address
    {
        [JsonProperty("address1")]
        public string Address1 { get; set; }

        [JsonProperty("address2")]
        public string Address2 { get; set; }

        [JsonProperty("city")]
        public string City { get; set; }

        [JsonProperty("state")]
        public string State { get; set; }

        [JsonProperty("zip")]
        public string Zip { get; set; }
    }
}
