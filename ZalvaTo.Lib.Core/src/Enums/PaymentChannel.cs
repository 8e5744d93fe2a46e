/*
 * Payment channel: autopay, online or phone.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PaymentChannel
    {
        AUTOPAY,
        ONLINE,
        PHONE
    }
}
