/*
 * Groups the values shown for a balance summary: payment amount, its styled description strings,
 * balance segment and a payment-status analytics value.
 */
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class AccountBalanceSummaryOptions
    {
        public List<DynamicFontString> PaymentAmountDescription { get; set; }

        public decimal PaymentAmount { get; set; }

        public BalanceSegment BalanceSegment { get; set; }

        public string PaymentStatusAnalyticsValue { get; set; }
    }
}
