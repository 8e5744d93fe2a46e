/*
 * Two banner severities; Info is the zero value.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum BannerSeverityType
    {
        Info,
        Error
    }
}
