/*
 * Maps an auto-pay method's card status to UI decisions: whether the method counts as active, and
 * which text color shows its status.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class AutoPayMethodUtil
    {
        public static bool HasActivePaymentMethodStatus(AutoPayMethod autoPayMethod)
        {
            return autoPayMethod.CardStatus == CardStatus.ACTIVE;
        }

        public static TextColorType PaymentMethodStatusTextColor(AutoPayMethod autoPayMethod)
        {
            // Only EXPIRED turns red; every other status, ACTIVE included, falls through to black.
            if (autoPayMethod.CardStatus == CardStatus.EXPIRED)
            {
                return TextColorType.Red;
            }

            return TextColorType.Black;
        }
    }


}
