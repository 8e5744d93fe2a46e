/*
 * Payment states. PENDING is value 0 and therefore the default.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PaymentStatus
    {
        PENDING,
        FAILED,
        COMPLETED,
        SUCCESS,
        SCHEDULED
    }
}
