/*
 * Campaign states: offered, dismissed for good or for now, or completed.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum CampaignStatus
    {
        OFFERED,
        DISMISSED_PERMANENTLY,
        DISMISSED_TEMPORARILY,
        COMPLETED
    }
}
