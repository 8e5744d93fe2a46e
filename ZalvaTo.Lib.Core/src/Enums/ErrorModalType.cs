/*
 * Selects which error modal to show. Unknown is the zero default.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ErrorModalType
    {
        Unknown,
        Default,
        SwitchPlan,
        MarketingSpecialOffers
    }
}
