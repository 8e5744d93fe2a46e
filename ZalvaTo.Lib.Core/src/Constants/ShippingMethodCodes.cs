/*
 * Shipping method codes whose values equal their names; as const, they are compiled into callers.
 */
namespace ZalvaTo.Lib.Core.Constants
{
    public static class ShippingMethodCodes
    {
        public const string FDX2DISG = "FDX2DISG";
        public const string BYODNOSG = "BYODNOSG";
        public const string BCKORD2DAY = "BCKORD2DAY";
        public const string PREORDSHIP = "PREORDSHIP";
    }
}
