using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Carriers a number can be ported from.
    /// </summary>
    public class CarrierDTO
    {
        [JsonProperty("carriers")]
        public List<Carriers> Carriers { get; set; }
    }
}
