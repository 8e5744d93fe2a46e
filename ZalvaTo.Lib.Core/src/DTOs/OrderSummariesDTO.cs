using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// Wrapper so the order list can be deserialized as one object.
    /// </summary>
    public class OrderSummariesDTO
    {
        [JsonProperty("orders")]
        public IList<OrderSummary> Orders { get; set; }
    }
}
