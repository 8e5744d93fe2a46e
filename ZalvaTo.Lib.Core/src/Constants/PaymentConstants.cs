/*
 * Holds a single shared limit of five for payment cards.
 */
namespace ZalvaTo.Lib.Core.Constants
{
    public static class PaymentConstants
    {
        public static readonly int CardsLimit = 5;
    }
}
