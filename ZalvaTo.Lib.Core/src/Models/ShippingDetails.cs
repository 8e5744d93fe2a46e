/*
 * Shipping information for an order: price, chosen method, destination, tracking events and the
 * signature flag.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Models
{
    public class ShippingDetails
    {
        public decimal ShippingPrice { get; set; }

        public ShippingMethod ShippingMethod { get; set; }

        public ShippingAddress ShippingAddress { get; set; }

        public List<ShippingEvent> ShippingEvents { get; set; }

        /// <summary>
        /// Filled from the JSON key "signatureRequired".
        /// </summary>
        [JsonProperty("signatureRequired")]
        public bool IsSignatureRequired { get; set; }
    }
}
