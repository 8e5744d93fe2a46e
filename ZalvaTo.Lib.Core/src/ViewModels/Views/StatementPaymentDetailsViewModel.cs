/*
 * Turns one PaymentInfoObject into a statement payment row: a title by payment channel, the
 * negated amount, the Eastern-time payment date, card details and confirmation code. The title and
 * amount are combined for accessibility as "Title: Amount".
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views {
    public class StatementPaymentDetailsViewModel : BaseViewModel {
        public StatementPaymentDetailsViewModel(PaymentInfoObject payment) {
            Title = DeterminePaymentTypeTitle(payment.PaymentChannel);
            // The amount is negated before formatting, so a stored 25.00 is passed in as -25.00.
            PaymentAmount = (payment.Amount * -1.00m).ToNegativeAmountWithDollarSignString(false);
            PaymentDateText = string.Format(LocalizedStrings.BillStatement_PaidDate_Format, payment.Date.ToEasternDateTime().ToShortMonthAndShortDayFullDateString());
            PaymentInformationViewModel = new PaymentInformationViewModel(LocalizedStrings.Billing_PaymentMethodInline, payment.CardType, payment.Last4CN);
            ConfirmationCodeText = string.Format(LocalizedStrings.BillStatement_ConfirmationCode_Format, payment.ConfirmationNumber);

            AmountAccessibilityDescription = $"{Title}: {PaymentAmount}";
        }

        public string Title { get; set; }
        public string PaymentAmount { get; set; }
        public string PaymentDateText { get; set; }
        public string ConfirmationCodeText { get; set; }
        public string AmountAccessibilityDescription { get; set; }
        public PaymentInformationViewModel PaymentInformationViewModel { get; set; }

        private string DeterminePaymentTypeTitle(PaymentChannel paymentChannel) {
            // Autopay, online and phone channels have titles; any other channel gives an empty
            // title, so the accessibility text then starts with ": ".
            switch (paymentChannel) {
                case PaymentChannel.AUTOPAY:
                    return LocalizedStrings.BillStatement_AutoPayment;
                case PaymentChannel.ONLINE:
                    return LocalizedStrings.BillStatement_OnlinePayment;
                case PaymentChannel.PHONE:
                    return LocalizedStrings.BillStatement_PhonePayment;
            }

            return string.Empty;
        }
    }
}
