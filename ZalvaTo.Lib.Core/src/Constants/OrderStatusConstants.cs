/*
 * Defines the order status strings, each equal to its constant name, and groups the statuses that
 * mark an order as not valid.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Constants
{
    public static class OrderStatusConstants
    {
        /// <summary>
        /// Order Statuses
        /// </summary>
        public static class OrderStatus
        {
            public const string PLACED = "PLACED";
            public const string DENIED = "DENIED";
            public const string SHIPPED = "SHIPPED";
            public const string CANCELED = "CANCELED";
            public const string RECEIVED = "RECEIVED";
            public const string RETURNED = "RETURNED";
            public const string DELIVERY_FAILED = "DELIVERY_FAILED";
            public const string ONHOLD = "ONHOLD";
            public const string COMPLETED = "COMPLETED";
            public const string PROCESSING = "PROCESSING";
            public const string ERROR = "ERROR";

            /// <summary>
            /// Builds a new list on every read, so changes one caller makes never reach the next;
            /// PLACED, SHIPPED, ONHOLD, DELIVERY_FAILED and the others are left out.
            /// </summary>
            public static List<string> InvalidOrderStatuses
            {
                get
                {
                    return new List<string> { DENIED, CANCELED, RETURNED, ERROR };
                }
            }
        }
    }
}
