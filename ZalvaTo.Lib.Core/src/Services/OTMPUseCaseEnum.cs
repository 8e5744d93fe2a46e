/*
 * OTMP delete cases by card and autopay count. Explicit values 0–5 keep the numbers fixed if
 * members move.
 */
namespace ZalvaTo.Lib.Core.Services
{
    public enum OTMPUseCaseEnum
    {
        DeleteCard = 0,
        DeleteOnlyMOP = 1,
        DeleteOnlyMopRemainingIsExpired = 2,
        DeleteMopRemainingNonExpired = 3,
        DeleteAutoPayWithMultipleMOP = 4,
        DeleteAutoPayWithOneMOP = 5
    }
}
