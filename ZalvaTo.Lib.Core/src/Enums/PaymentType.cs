/*
 * Payment instrument: credit card or bank account.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PaymentType
    {
        CreditCard,
        BankAccount
    }
}
