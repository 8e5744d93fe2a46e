/*
 * Translates a shipping status code into localized display text by exact, case-sensitive match.
 * Lowercase variants, null and unlisted codes all fall through to the generic Unavailable text.
 */
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class ShippingStatusUtil
    {
        public static string GetStatusMessage(this string shippingStatus)
        {
            switch (shippingStatus)
            {
                // "UNKNOWN" has its own message, separate from the Unavailable text used for
                // values with no case.
                case "UNKNOWN":
                    return LocalizedStrings.Order_ShippingStatus_Unknown;

                case "LABEL_CREATED":
                    return LocalizedStrings.Order_ShippingStatus_LabelCreated;

                case "PICKED_UP":
                    return LocalizedStrings.Order_ShippingStatus_PickedUp;

                case "IN_TRANSIT":
                    return LocalizedStrings.Order_ShippingStatus_InTransit;

                case "DELIVERED":
                    return LocalizedStrings.Order_ShippingStatus_Delivered;

                case "DELIVERY_EXCEPTION":
                    return LocalizedStrings.Order_ShippingStatus_DeliveryException;

                default:
                    return LocalizedStrings.Unavailable;
            }
        }
    }
}
