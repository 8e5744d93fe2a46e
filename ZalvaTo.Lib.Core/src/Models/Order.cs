/*
 * Maps an order from JSON; the status field fills OrderStatus as free text, while orderType must
 * name an OrderType member.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class Order
    {
        public string OrderNumber { get; set; }
        [JsonProperty("status")]
        public string OrderStatus { get; set; }
        public string ShippingStatus { get; set; }
        public DateTime CreatedDate { get; set; }
        public string TrackingUrl { get; set; }
        [JsonProperty("orderType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public OrderType OrderType { get; set; }
    }
}
