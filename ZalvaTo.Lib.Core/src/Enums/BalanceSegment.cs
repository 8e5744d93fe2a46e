/*
 * Balance segment names; PASTDUE is the zero value.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum BalanceSegment
    {
        PASTDUE,
        OVERDUE,
        CURRENT,
        UNPAID,
        TOTALBALANCE,
		PARTIALPAYMENT
    }
}
