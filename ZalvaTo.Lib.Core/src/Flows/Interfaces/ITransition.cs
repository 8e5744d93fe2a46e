using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Flows.Interfaces
{
    /// <summary>
    /// One edge between two steps, tied to a stage.
    /// </summary>
    public interface ITransition
    {
        IStep GetNextStep();
        IStep GetCurrentStep();

        TransitionStepStage Stage { get; }

    }

    /// <summary>
    /// A transition from a step of type TCurrent to one of type TNext.
    /// </summary>
    public interface ITransition<TCurrent, TNext> : ITransition
        where TCurrent : IStep
        where TNext : IStep
    {
    }
}
