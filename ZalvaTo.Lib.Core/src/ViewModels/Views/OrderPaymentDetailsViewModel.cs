/*
 * Prepares labels and values for an order's payment section: the account number, the payment
 * confirmation code and their combined accessibility labels. It also builds a
 * PaymentInformationViewModel from the same card. Every value is set once in the constructor, and
 * the card must be non-null because its CardType is read directly.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class OrderPaymentDetailsViewModel : BaseViewModel
    {
        private CreditCard _creditCard;
        private PaymentInformationViewModel _paymentInformationViewModel;

        public OrderPaymentDetailsViewModel(CreditCard orderPayment, string mobileAccountNumber)
        {
            _creditCard = orderPayment;
            AccountNumberValue = mobileAccountNumber;
            // Decided only from the card type.
            IsCreditCardInfoInvalid = CreditCardUtil.IsCreditCardInformationInvalid(_creditCard.CardType);
            PaymentMethodText = LocalizedStrings.Billing_PaymentMethod;
            AccountNumberText = LocalizedStrings.Billing_AccountNumber;
            PaymentConfirmationCodeValue = _creditCard?.PaymentAuthorizationNumber;
            PaymentConfirmationCodeText = LocalizedStrings.Billing_PaymentConfirmationCode;
            // Label and value are joined with a comma and space; for example, the label "L" and
            // the value "V" give "L, V".
            AccountNumberAccessibilityLabel = $"{AccountNumberText}, {AccountNumberValue}";
            // Computed once, so setting PaymentConfirmationCodeValue later does not update this
            // label.
            PaymentConfirmationCodeAccessibilityLabel = $"{PaymentConfirmationCodeText}, {PaymentConfirmationCodeValue}";
            // Receives the same payment method label and card used above.
            PaymentInformationViewModel = new PaymentInformationViewModel(PaymentMethodText, _creditCard);
        }

        public bool IsCreditCardInfoInvalid { get; set; }

        public string PaymentMethodText { get; set; }

        public string AccountNumberText { get; set; }

        public string AccountNumberValue { get; private set; }

        public string PaymentConfirmationCodeValue { get; set; }

        public string PaymentConfirmationCodeText { get; set; }

        public string AccountNumberAccessibilityLabel { get; set; }

        public string PaymentConfirmationCodeAccessibilityLabel { get; set; }

        public PaymentInformationViewModel PaymentInformationViewModel
        {
            get => _paymentInformationViewModel;
            set => SetProperty(ref _paymentInformationViewModel, value);
        }

    }
}
