/*
 * Holds an order's number, status text, creation date and total.
 */
using System;
namespace ZalvaTo.Lib.Core.Models
{
    public class OrderSummary
    {
        public string OrderNumber { get; set; }
        public string Status { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal OrderTotal { get; set; }
    }
}
