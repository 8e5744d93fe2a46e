/*
 * Two aggregation kinds; DEFAULT is the zero value.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum AggregationType
    {
        DEFAULT,
        CREDITS,
    }
}
