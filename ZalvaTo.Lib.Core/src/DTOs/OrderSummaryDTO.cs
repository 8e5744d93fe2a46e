/*
 * Carries an order's number, status text, creation time and total as a plain data object with no
 * behaviour of its own.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.DTOs
{
    public class OrderSummaryDTO
    {
        public string OrderNumber { get; set; }
        public string Status { get; set; }
        public System.DateTime CreatedDate { get; set; }
        public decimal OrderTotal { get; set; }
    }
}
