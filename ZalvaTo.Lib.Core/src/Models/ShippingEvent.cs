/*
 * One tracking event for a shipment: which order and tracking number it belongs to, when it
 * happened, its type and description, any exception code, and where it took place. Type is free
 * text, not an enum.
 */
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class ShippingEvent
    {
        public string PurchaseOrderNumber { get; set; }

        public string TrackingNumber { get; set; }

        public DateTime TimeStamp { get; set; }

        public string Type { get; set; }

        public string Description { get; set; }

        public string StatusExceptionCode { get; set; }

        public string StatusExceptionDescription { get; set; }

        public string City { get; set; }

        public string State { get; set; }

        public string Zip { get; set; }

        public string Country { get; set; }

        public string ArrivalLocation { get; set; }
    }
}
