/*
 * Adds a decimal payment amount to a selectable item.
 */
using System;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentSelectableViewModel : SelectableViewModel
    {
        public PaymentSelectableViewModel(string primaryText, Decimal? amount) : base(primaryText)
        {
            // A null amount becomes zero, so PaymentAmount always holds a value.
            PaymentAmount = amount ?? 0.00m;
        }

        public decimal PaymentAmount { get; private set; }
    }
}
