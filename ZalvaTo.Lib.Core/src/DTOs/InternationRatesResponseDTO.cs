using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Rates for one country, under the "rates" key that InternationalRates names.
    /// </summary>
    public class InternationRatesResponseDTO
    {
        [JsonProperty("rates")]
        public List<InternationalRates> InternationalRates { get; set; }
    }

    /// <summary>
    /// The name AppClient returns for the same payload.
    /// </summary>
    public class InternationalRatesDTO : InternationRatesResponseDTO { }
}
