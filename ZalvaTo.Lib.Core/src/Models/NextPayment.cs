/*
 * Holds next-payment display text, the prior statement ID and two visibility flags, with the
 * payment date kept as a string.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class NextPayment
    {
        public string Title { get; set; }
        public string PaymentDate { get; set; }
        public string Details { get; set; }
        public string PriorStatementId { get; set; }
        public bool Visible { get; set; }
        public bool PaymentButtonVisible { get; set; }
    }
}
