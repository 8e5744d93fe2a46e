using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Card holder's billing address: the street address plus name and country.
    /// </summary>
    public class BillingAddressDTO : Address
    {
        [JsonProperty("firstName")]
        public string FirstName { get; set; }

        [JsonProperty("lastName")]
        public string LastName { get; set; }

        [JsonProperty("country")]
        public string Country { get; set; }
    }
}
