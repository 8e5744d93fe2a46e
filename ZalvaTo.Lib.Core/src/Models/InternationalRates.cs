/*
 * Carries per-country rate data; the members have no JsonProperty names, so they bind by their own
 * property names.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    [JsonObject(Title = "rates")]
    public class InternationalRates
    {
        public string CountryId { get; set; }
        public string CountryImageUrl { get; set; }
        public string CountryName { get; set; }
        public string IsoCountryCode { get; set; }
        /// <summary>
        /// The rates are nullable, so a missing value reads as null rather than zero.
        /// </summary>
        public double? RoamingMinutes { get; set; }
        public double? RoamingMessages { get; set; }
        public double? RoamingData { get; set; }
        public double? IldMinutes { get; set; }
    }
}
