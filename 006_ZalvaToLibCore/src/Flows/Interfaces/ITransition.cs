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
}
