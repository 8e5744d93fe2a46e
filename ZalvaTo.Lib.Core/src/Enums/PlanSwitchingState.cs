/*
 * Plan switch states, with None as the zero default and Error last.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PlanSwitchingState
    {
        None,
        CancellingDowngradeAndUpgrading,
        Downgrading,
        Upgrading,
        Error
    }
}
