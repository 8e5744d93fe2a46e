/*
 * Holds shipping data for an order; the dates are not nullable, so an absent one reads as
 * DateTime.MinValue.
 */
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class OrderShippingDetails
    {
        public DateTime CreatedDate { get; set; }
        public string TrackingUrl { get; set; }
        public string TrackingNumber { get; set; }
        public ShippingDetails ShippingDetails { get; set; }
        public DateTime DeliveryDate { get; set; }
        public string Status { get; set; }
        public string AccountNumber { get; set; }
        public string ShippingMethodCode { get; set; }
    }
}
