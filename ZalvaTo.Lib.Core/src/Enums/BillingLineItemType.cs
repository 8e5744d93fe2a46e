/*
 * Billing line item kinds; PRICE is the zero value.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum BillingLineItemType
    {
        PRICE,
        DATA_USED
    }
}
