/*
 * Shipping status strings, nested so callers write
 * ShippingStatusConstants.ShippingStatus.DELIVERED; each value equals its member name.
 */
namespace ZalvaTo.Lib.Core.Constants
{
    public static class ShippingStatusConstants
    {
        public static class ShippingStatus
        {
            public const string UNKNOWN = "UNKNOWN";
            public const string LABEL_CREATED = "LABEL_CREATED";
            public const string PICKED_UP = "PICKED_UP";
            public const string IN_TRANSIT = "IN_TRANSIT";
            public const string DELIVERED = "DELIVERED";
            public const string DELIVERY_EXCEPTION = "DELIVERY_EXCEPTION";
        }
    }
}
