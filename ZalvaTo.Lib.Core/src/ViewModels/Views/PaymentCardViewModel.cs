/*
 * Presents a stored payment method as a card row. The constructor derives the expiry label, status
 * icon, card-type image, expiry color and spoken label from the method's Expired, ExpiringSoon,
 * IsDefault and card-type values. In the icon, icon-color and description helpers, Expired always
 * outranks ExpiringSoon. The spoken label reads ExpiredLabel and UsedForAutoPayment, so both must
 * be set before it is built, which the constructor's order ensures.
 */
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PaymentCardViewModel : BaseViewModel
    {
        public PaymentCardViewModel(PaymentMethodDTO paymentMethod)
        {
            PaymentMethod = paymentMethod;
            ChevronImage = "ki_chevron_right";
            // AutoPayText and UsedForAutoPayment hold the same localized text.
            AutoPayText = LocalizedStrings.UsedForAutopay;
            UsedForAutoPayment = LocalizedStrings.UsedForAutopay;
            ExpiredLabel = DetermineExpiredLabel();
            SupplementaryIcon = DetermineSupplementaryIcon();
            CardTypeAsset = CreditCardUtil.DeterminePaymentImageName(PaymentMethod.CardType);
            ExpirationDateColor = PaymentMethod.Expired ? TextColorType.Red : TextColorType.Default;
            // This must stay last, because it reads ExpiredLabel and UsedForAutoPayment set above.
            ContainerAccessibilityLabel = DetermineContainerAccessibilityLabel();
        }

        public PaymentMethodDTO PaymentMethod { get; set; }

        public string ChevronImage { get; set; }

        public string AutoPayText { get; set; }

        public string UsedForAutoPayment { get; set; }

        public string ExpiredLabel { get; set; }

        public string SupplementaryIcon { get; set; }

        public string CardTypeAsset { get; set; }

        public TextColorType ExpirationDateColor { get; set; }

        public string ContainerAccessibilityLabel { get; set; }

        private string DetermineExpiredLabel()
        {
            // An unexpired card shows its expiration date formatted into the expires text; an
            // expired card shows a fixed expired text with no date.
            if (!PaymentMethod.Expired)
            {
                return string.Format(LocalizedStrings.ManagePaymentMethod_Expires, PaymentMethod.ExpirationDate);
            }
            else
            {
                return LocalizedStrings.ManagePaymentMethod_Expired;
            }
        }

        private string DetermineContainerAccessibilityLabel()
        {
            // The label is built as the card-type label and the account-number text, then optional
            // parts each added after ", ". An unexpired, expiring-soon default card gets the
            // expiring-soon text, the expires label and the autopay text. An expired card gets
            // only the expired description, because its ExpiredLabel is left out.
            var finalString = string.Format(LocalizedStrings.Accessibility_AccountNumber, PaymentMethod.Last4CN);
            finalString = $"{CreditCardUtil.DeterminePaymentImageAccessibilityLabel(PaymentMethod.CardType)} {finalString}";
            var supplementaryDescription = DetermineSupplementaryDescription();

            if (supplementaryDescription.IsNotNullOrEmpty())
            {
                finalString = $"{finalString}, {supplementaryDescription}";
            }

            if (!PaymentMethod.Expired)
            {
                finalString = $"{finalString}, {ExpiredLabel}";
            }

            if (PaymentMethod.IsDefault)
            {
                finalString = $"{finalString}, {UsedForAutoPayment}";
            }

            return finalString;
        }

        /// <summary>
        /// The constructor does not use this; callers compute the icon color on demand, red for
        /// expired and yellow for expiring soon.
        /// </summary>
        public TextColorType DetermineSupplementaryIconColor()
        {
            if (PaymentMethod.Expired)
            {
                return TextColorType.Red;
            }

            if (PaymentMethod.ExpiringSoon)
            {
                return TextColorType.Yellow;
            }

            return TextColorType.Default;
        }

        private string DetermineSupplementaryDescription()
        {
            if (PaymentMethod.Expired)
            {
                return LocalizedStrings.PaymentMethod_Expired;
            }
            else if (PaymentMethod.ExpiringSoon)
            {
                return LocalizedStrings.Expiring_Soon;
            }

            // An empty string here makes the accessibility label skip this part through its
            // IsNotNullOrEmpty check.
            return string.Empty;
        }

        private string DetermineSupplementaryIcon()
        {
            if (PaymentMethod.Expired)
            {
                return "ki_caution_alert_f";
            }
            else if (PaymentMethod.ExpiringSoon)
            {
                return "ki_caution_circle_f";
            }

            return string.Empty;
        }
    }
}
