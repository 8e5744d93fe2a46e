/*
 * Copies the text, amount, card and callbacks from PaymentProcessingAlertOptions into bindable
 * properties for a payment processing alert. The amount is formatted with a dollar sign, and the
 * card image and accessibility labels are derived from the auto-pay method's card type and last
 * four digits. The primary button command forwards to the callback supplied in the options.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentProcessingAlertViewModel : BaseViewModel
    {
        public PaymentProcessingAlertViewModel(PaymentProcessingAlertOptions alertOptions)
        {
            // alertOptions and its AutoPaymentMethod are dereferenced without checks, so both must
            // be non-null.
            Title = alertOptions.Title;
            Description = alertOptions.Description;

            PaymentAmountTitle = alertOptions.PaymentAmountTitle;
            PaymentAmount = alertOptions.PaymentAmount.ToAmountWithDollarSignString(false);

            PaymentMethodTitle = alertOptions.PaymentMethodTitle;
            PaymentMethod = alertOptions.AutoPaymentMethod.Last4CN;
            PaymentMethodImage = CreditCardUtil.DeterminePaymentImageName(alertOptions.AutoPaymentMethod.CardType);

            PrimaryButtonText = alertOptions.PrimaryButtonText;

            // Joined with a comma so the title and amount are read as one label.
            PaymentAmountAccessibilityText = $"{PaymentAmountTitle}, {PaymentAmount}";
            PaymentMethodAccessibilityText =
                $"{PaymentMethodTitle}, {CreditCardUtil.DeterminePaymentImageAccessibilityLabel(alertOptions.AutoPaymentMethod.CardType)}, {alertOptions.AutoPaymentMethod.Last4CN}";

            OnPrimaryButtonCallToAction = alertOptions.OnPrimaryButtonCallToAction;
            OnDismissed = alertOptions.OnDismissed;

            // The command's result is the callback's Task, or null when no callback is set; the
            // command itself does not await it.
            PrimaryButtonCallToActionCommand = ReactiveCommand.Create(() => OnPrimaryButtonCallToAction?.Invoke());
        }

        public string Title { get; set; }
        public string Description { get; set; }

        public string PaymentAmountTitle { get; set; }
        public string PaymentAmount { get; set; }

        public string PaymentMethodTitle { get; set; }
        public string PaymentMethod { get; set; }
        public string PaymentMethodImage { get; set; }

        public string PrimaryButtonText { get; private set; }

        public string PaymentAmountAccessibilityText { get; set; }
        public string PaymentMethodAccessibilityText { get; set; }

        public Func<Task> OnPrimaryButtonCallToAction { get; set; }
        public Action OnDismissed { get; set; }

        public ReactiveCommand<Unit, Task> PrimaryButtonCallToActionCommand { get; set; }
    }
}
