/*
 * Holds the display data for one payment method row: title, secondary text such as a card number,
 * card image, accessibility text and, for auto-pay methods, an expiry warning. Each of the four
 * constructors fits one data source: an auto-pay method with an optional statement, a CreditCard,
 * a card type with last four digits, or plain heading and secondary text. Only the auto-pay
 * constructor fills the status warning fields and ShowPaymentMethodStatusContainer; the others
 * leave them at their defaults. Values are set once at construction, and IsTitleEmpty is the only
 * public setter.
 */
using System.Linq;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentInformationViewModel : BaseViewModel
    {
        private bool _isCreditCardInfoInvalid;
        private string _paymentAccountImage;
        private TextColorType _paymentMethodStatusTextColor;

        public PaymentInformationViewModel(string title, DTOs.PaymentMethodDTO autoPaymentMethod, BillStatement billStatement = null, bool showPaymentStatus = true)
        {
            Title = title;
            // The other constructors leave IsTitleEmpty false, so callers that pass an empty title
            // to them must set it themselves.
            IsTitleEmpty = Title.IsNullOrEmpty();
            ShowPaymentMethodStatusContainer = showPaymentStatus;

            IsCreditCardInfoInvalid = CreditCardUtil.IsCreditCardInformationInvalid(autoPaymentMethod?.CardType);

            SecondaryText = BillStatementUtil.DeterminePaymentAccountNumber(billStatement, autoPaymentMethod);
            PaymentAccountImage = BillStatementUtil.DeterminePaymentImageName(billStatement, autoPaymentMethod);
            // Must run before DeterminePaymentAccessibilityText, which reads the
            // PaymentMethodStatusText set here.
            SetupPaymentMethodStatusWarning(autoPaymentMethod, billStatement);

            // Must follow the SecondaryText assignment and precede the payment accessibility text,
            // which includes this value.
            PaymentAccountNumberAccessibilityText = DetermineAccountNumberAccessibilityLabel(SecondaryText);

            PaymentAccessibilityText = DeterminePaymentAccessibilityText(title, autoPaymentMethod, billStatement);
        }

        public PaymentInformationViewModel(string title, CreditCard creditCard)
        {
            Title = title;
            SecondaryText = creditCard?.Number;
            PaymentAccountImage = CreditCardUtil.DeterminePaymentImageName(creditCard?.CardType ?? CreditCardType.Unknown);
            PaymentAccountNumberAccessibilityText = DetermineAccountNumberAccessibilityLabel(SecondaryText);
            PaymentAccessibilityText =
                $"{Title}, {CreditCardUtil.DeterminePaymentImageAccessibilityLabel(creditCard?.CardType ?? CreditCardType.Unknown)}, {PaymentAccountNumberAccessibilityText}";
        }

        public PaymentInformationViewModel(string headingText, string secondaryText)
        {
            Title = headingText;
            SecondaryText = secondaryText;

            // This form carries no card data and is always marked invalid; no image or account
            // number label is set.
            IsCreditCardInfoInvalid = true;

            PaymentAccessibilityText = $"{Title}, {SecondaryText}";
        }        

        public PaymentInformationViewModel(string title, CreditCardType cardType, string last4CN)
        {
            Title = title;
            SecondaryText = last4CN;
            PaymentAccountImage = CreditCardUtil.DeterminePaymentImageName(cardType);
            PaymentAccountNumberAccessibilityText = DetermineAccountNumberAccessibilityLabel(SecondaryText);
            PaymentAccessibilityText =
                $"{Title}, {CreditCardUtil.DeterminePaymentImageAccessibilityLabel(cardType)}, {PaymentAccountNumberAccessibilityText}";
        }

        public bool IsCreditCardInfoInvalid
        {
            get => _isCreditCardInfoInvalid;
            private set => SetProperty(ref _isCreditCardInfoInvalid, value);
        }

        public bool IsTitleEmpty { get; set; }

        public bool ShowPaymentMethodStatusContainer { get; private set; }

        public string PaymentAccessibilityText { get; private set; }

        public string PaymentAccountImage
        {
            get => _paymentAccountImage;
            private set => SetProperty(ref _paymentAccountImage, value);
        }

        public string PaymentAccountNumberAccessibilityText { get; private set; }

        public string PaymentMethodStatusImageName { get; private set; }

        public string PaymentMethodStatusText { get; private set; }

        public string SecondaryText { get; private set; }

        public string Title { get; private set; }

        public TextColorType PaymentMethodStatusTextColor
        {
            get => _paymentMethodStatusTextColor;
            private set => SetProperty(ref _paymentMethodStatusTextColor, value);
        }

        /// <summary>
        /// Puts the account number into the localized template; string.Format renders a null number
        /// as empty.
        /// </summary>
        private string DetermineAccountNumberAccessibilityLabel(string accountNumber) =>
            $"{string.Format(LocalizedStrings.Accessibility_AccountNumber, accountNumber)}";

        private string DeterminePaymentAccessibilityText(string title, DTOs.PaymentMethodDTO autoPaymentMethod, BillStatement billStatement)
        {
            // With neither source there is nothing to describe, so the accessibility text stays
            // null.
            if (billStatement == null && autoPaymentMethod == null)
            {
                return null;
            }

            // Without a statement, the image label comes from the auto-pay method alone; otherwise
            // both sources feed it. Title and title hold the same value here because the
            // constructor assigns one from the other.
            return billStatement == null ?
                FormatAccessibilityStrings(Title,
                    BillStatementUtil.DetermineAutoPayImageAccessibilityLabel(autoPaymentMethod),
                    PaymentAccountNumberAccessibilityText,
                    PaymentMethodStatusText) :
                FormatAccessibilityStrings(title, BillStatementUtil.DeterminePaymentImageAccessibilityLabel(
                        billStatement, autoPaymentMethod), PaymentAccountNumberAccessibilityText, PaymentMethodStatusText);
        }

        private void SetupPaymentMethodStatusWarning(DTOs.PaymentMethodDTO autoPaymentMethod, BillStatement billStatement)
        {
            // A null method leaves the status image and text null and the color at its default.
            if (autoPaymentMethod == null)
            {
                return;
            }

            // Expired is checked first, so a method flagged as both expired and expiring soon
            // shows the expired warning.
            if (autoPaymentMethod.Expired)
            {
                PaymentMethodStatusImageName = "ki_caution_alert_f";
                PaymentMethodStatusText = LocalizedStrings.AutoPay_PaymentMethodExpired;
            }
            else if (autoPaymentMethod.ExpiringSoon)
            {
                PaymentMethodStatusImageName = "ki_caution_circle_f";
                PaymentMethodStatusText = string.Format(LocalizedStrings.AutoPay_PaymentMethodExpiringFormat, autoPaymentMethod.ExpirationDate);
            }
            else
            {
                PaymentMethodStatusImageName = "no_image";
                PaymentMethodStatusText = string.Format(LocalizedStrings.AutoPay_PaymentMethodExpiresFormat, autoPaymentMethod.ExpirationDate);
            }
            // Only an expired method turns red; an expiring-soon method keeps black text beside
            // its caution image.
            PaymentMethodStatusTextColor = autoPaymentMethod.Expired ? TextColorType.Red : TextColorType.Black;
        }

        private string FormatAccessibilityStrings(params string[] strings)
        {
            // Entries that fail IsNotNullOrEmpty are dropped, so missing parts leave no empty
            // comma slots; for example, a null title and a null status give just "card label,
            // account label".
            var validStrings = strings.Where(s => s.IsNotNullOrEmpty());
            return string.Join(", ", validStrings);
        }
    }
}
