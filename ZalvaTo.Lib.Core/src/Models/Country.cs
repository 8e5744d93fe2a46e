/*
 * A country with id, name and image URL, each mapped from a country-prefixed key.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class Country
    {
        [JsonProperty("countryId")]
        public string Id { get; set; }

        [JsonProperty("countryName")]
        public string Name { get; set; }

        [JsonProperty("countryImageUrl")]
        public string ImageUrl { get; set; }
    }
}
