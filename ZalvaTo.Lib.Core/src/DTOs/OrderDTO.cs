/*
 * Maps an order payload onto properties by the keys in JsonProperty, with nested models for
 * payment, items and shipping. A key absent from the JSON leaves its list or model null and its
 * number at zero.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.DTOs
{
    /// <summary>
    /// One order with its items, charges, payment and shipping.
    /// </summary>
    public class OrderDTO
    {
        [JsonProperty("accountNumber")]
        public string AccountNumber { get; set; }

        [JsonProperty("mobileAccountNumber")]
        public string MobileAccountNumber { get; set; }

        /// <summary>
        /// Status and ShippingStatus stay plain strings, not enums, so any value the service sends
        /// passes through as it is.
        /// </summary>
        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("shippingStatus")]
        public string ShippingStatus { get; set; }

        /// <summary>
        /// Both dates are non-nullable, so an absent key leaves DateTime.MinValue.
        /// </summary>
        [JsonProperty("createdDate")]
        public DateTime CreatedDate { get; set; }

        [JsonProperty("deliveryDate")]
        public DateTime DeliveryDate { get; set; }

        [JsonProperty("trackingUrl")]
        public string TrackingUrl { get; set; }

        [JsonProperty("orderTotal")]
        public decimal OrderTotal { get; set; }

        [JsonProperty("taxAndFeesTotal")]
        public decimal TaxAndFeesTotal { get; set; }

        /// <summary>
        /// The two charge lists share the AdditionalCharge model but come from separate keys and
        /// are not merged here.
        /// </summary>
        [JsonProperty("additionalCharges")]
        public List<AdditionalCharge> AdditionalCharges { get; set; }

        [JsonProperty("allInTaxesAndFees")]
        public List<AdditionalCharge> AllInTaxesAndFees { get; set; }

        [JsonProperty("orderPayment")]
        public CreditCard OrderPayment { get; set; }

        [JsonProperty("orderDetails")]
        public List<OrderDetail> OrderDetails { get; set; }

        [JsonProperty("shippingDetails")]
        public ShippingDetails ShippingDetails { get; set; }
    }
}
