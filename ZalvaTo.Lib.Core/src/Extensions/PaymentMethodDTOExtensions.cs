/*
 * Maps a payment method's expiry flags to a CardStatus. When both flags are set, expired wins over
 * expiring soon.
 */
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;


namespace ZalvaTo.Lib.Core.Extensions
{
    public static class PaymentMethodDTOExtensions
    {
        public static CardStatus DetermineCardStatus(this PaymentMethodDTO paymentMethodDTO)
        {
            // The order of the checks decides the result: Expired is tested first, then
            // ExpiringSoon, and ACTIVE is returned only when neither is set.
            if (paymentMethodDTO.Expired)
                return CardStatus.EXPIRED;
            else if (paymentMethodDTO.ExpiringSoon)
                return CardStatus.EXPIRING_SOON;
            else
                return CardStatus.ACTIVE;
        }
    }
}
