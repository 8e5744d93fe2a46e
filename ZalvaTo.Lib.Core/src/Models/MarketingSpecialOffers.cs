/*
 * Carries the single marketing opt-in flag, read from marketingOptInValue.
 */
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class MarketingSpecialOffers
    {
        [JsonProperty("marketingOptInValue")]
        public bool MarketingOptInValue { get; set; }
    }
}
