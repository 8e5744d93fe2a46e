/*
 * Builds display values for a scheduled automatic payment from a debit date and an optional
 * payment method. The constructor computes every property once. The date is converted to Eastern
 * time and formatted as a short month, day and year string. The nested payment-information view
 * model and the accessibility label exist only when a payment method is supplied.
 */
using System;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    [Obsolete("This class should not be used and can be discarded.")]
    public class AutoPayDetailsViewModel : BaseViewModel
    {
        private PaymentInformationViewModel _paymentInformationViewModel;

        public AutoPayDetailsViewModel(DateTime debitDate, PaymentMethodDTO autoPaymentMethod)
        {
            // Runs even when no payment method is given; in that case the card type passed to the
            // check is null.
            IsCreditCardInfoInvalid = CreditCardUtil.IsCreditCardInformationInvalid(autoPaymentMethod?.CardType);
            NextPaymentValue = debitDate.ToEasternDateTime().ToShortMonthDayYearString();
            NextPaymentText = LocalizedStrings.AutoPay_ScheduledPayment;
            PaymentMethodText = LocalizedStrings.AutoPay_PaymentMethod;
            // Left null when there is no payment method, so the screen has no combined label to
            // read out for the next payment.
            NextPaymentAccessibilityLabel = autoPaymentMethod != null ? $"{NextPaymentText} {NextPaymentValue}" : null;

            if (autoPaymentMethod != null)
            {
                // Without a payment method this property stays null, and the view must handle the
                // missing section.
                PaymentInformationViewModel = new PaymentInformationViewModel(PaymentMethodText, autoPaymentMethod);
            }
        }

        public bool IsCreditCardInfoInvalid { get; set; }

        public PaymentInformationViewModel PaymentInformationViewModel
        {
            get => _paymentInformationViewModel;
            set => SetProperty(ref _paymentInformationViewModel, value);
        }

        public string NextPaymentValue { get; set; }

        public string NextPaymentText { get; set; }

        public string PaymentMethodText { get; set; }

        public string NextPaymentAccessibilityLabel { get; set; }
    }
}
