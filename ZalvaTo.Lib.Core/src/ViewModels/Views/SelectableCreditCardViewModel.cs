/*
 * Presents one saved payment card as a selectable row. It takes the last digits, the expiry or
 * expired status, the card image and the id from a PaymentMethodDTO, and builds the row's spoken
 * description on demand.
 */
using System;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SelectableCreditCardViewModel : BaseSelectableViewModel
    {
        Enums.CreditCardType _creditCardType;

        public SelectableCreditCardViewModel(PaymentMethodDTO paymentMethod)
        {
            _creditCardType = paymentMethod.CardType;
            PrimaryText = paymentMethod.Last4CN;
            SecondaryText = paymentMethod.Expired ? LocalizedStrings.PaymentMethod_Expired : string.Format(LocalizedStrings.AutoPay_PaymentMethodExpiresFormat, paymentMethod.ExpirationDate);
            DetailsText = LocalizedStrings.PaymentMethod_UsedForAutopay;
            // Only the default payment method shows the autopay note, and the same flag decides
            // whether the note is spoken.
            HasDetailsText = paymentMethod.IsDefault;
            CreditCardImage = CreditCardUtil.DeterminePaymentImageName(paymentMethod.CardType);
            PaymentMethodId = paymentMethod.PaymentMethodId;
        }

        public bool HasDetailsText { get; set; }
        public string SecondaryText { get; set; }
        public string DetailsText { get; set; }
        public string CreditCardImage { get; set; }
        public ulong PaymentMethodId { get; private set; }

        public override string UpdateAccessibilityDescription(bool isSelected)
        {
            // An Unknown card type is read with a generic card label instead of a brand name.
            var ccTypeString = _creditCardType == Enums.CreditCardType.Unknown ? LocalizedStrings.Accessibility_Card : CreditCardUtil.DeterminePaymentImageAccessibilityLabel(_creditCardType);
            var endingIn = string.Format(LocalizedStrings.AutoPay_CC_EndingIn, ccTypeString, PrimaryText);

            // For example, a default card yields the ending-in text, the expiry text and the
            // autopay note joined by commas, then trimmed.
            var fullString = $"{endingIn}, {SecondaryText}";
            if (HasDetailsText)
            {
                fullString = $"{fullString}, {DetailsText}";
            }
            return fullString.Trim();
        }
    }
}
