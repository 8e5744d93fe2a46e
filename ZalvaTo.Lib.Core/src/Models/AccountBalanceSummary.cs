/*
 * Carries an account's balance figures as decimal amounts: total, past due, overdue, estimate,
 * current and unpaid.
 */
namespace ZalvaTo.Lib.Core.Models
{
    public class AccountBalanceSummary
    {
        public decimal TotalBalance { get; set; }

        public decimal Pastdue { get; set; }

        public decimal Overdue { get; set; }

        public decimal Estimate { get; set; }

        public decimal Current { get; set; }

        public decimal Unpaid { get; set; }
    }
}
