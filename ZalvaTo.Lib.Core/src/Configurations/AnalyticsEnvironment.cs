/*
 * Environments analytics can report under; Dev is the zero value.
 */
namespace ZalvaTo.Lib.Core.Configurations
{
    public enum AnalyticsEnvironment
    {
        Dev,
        QA,
        Prod,
        Stage,
    }
}
