/*
 * Stage carried by IStep, ITransition and IFlow.AddTransition.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum TransitionStepStage
    {
        Positive,
        Negative,
        Action
    }
}
