using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Maps a stored PaymentMethodDTO onto the add and update request DTOs.
    /// </summary>
    public static class PaymentMethodDTOUtil
    {
        /// <summary>
        /// Generates a UpdatePaymentMethodDTO using a PaymentMethodDTO
        /// </summary>
        /// <param name="paymentMethod">The payment method information</param>
        /// <returns>An UpdatePaymentMethodDTO that's ready to be sent to our API.</returns>
        public static UpdatePaymentMethodDTO GenerateUpdatePaymentMethodDTO(PaymentMethodDTO paymentMethod)
        {
            // This mutates the caller's object: the billing country is overwritten with the
            // localized default before it is copied, and the returned DTO shares the same
            // BillingAddress instance.
            paymentMethod.BillingAddress.Country = LocalizedStrings.CreditCard_Default_Country_Code;

            // RequiresNewToken is always false, so the existing Token is sent as-is.
            return new UpdatePaymentMethodDTO
            {
                PaymentMethodId = paymentMethod.PaymentMethodId,
                IsDefault = paymentMethod.IsDefault,
                PaymentType = paymentMethod.PaymentType,
                CardType = paymentMethod.CardType,
                Last4CN = paymentMethod.Last4CN,
                ExpirationDate = paymentMethod.ExpirationDate,
                Token = paymentMethod.Token,
                Available = paymentMethod.Available,
                BillingAddress = paymentMethod.BillingAddress,
                RequiresNewToken = false
            };
        }

        /// <summary>
        /// Generates a AddPaymentMethodDTO using a PaymentMethodDTO
        /// </summary>
        /// <param name="paymentMethod">The payment method information</param>
        /// <returns>An AddPaymentMethodDTO that's ready to be sent to our API.</returns>
        public static AddPaymentMethodDTO GenerateAddPaymentMethodDTO(PaymentMethodDTO paymentMethod)
        {
            // CardNumber is filled from Last4CN, so only the last four digits are carried;
            // PaymentMethodId is not set on an add.
            return new AddPaymentMethodDTO
            {
                IsDefault = paymentMethod.IsDefault,
                PaymentType = paymentMethod.PaymentType,
                CardNumber = paymentMethod.Last4CN,
                CardType = paymentMethod.CardType,
                ExpirationDate = paymentMethod.ExpirationDate,
                Token = paymentMethod.Token,
                Available = paymentMethod.Available,
                BillingAddress = paymentMethod.BillingAddress
            };
        }
    }
}
