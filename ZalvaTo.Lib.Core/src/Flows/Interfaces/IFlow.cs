/*
 * A flow is itself a step. It is given an initial step type and transitions between step types,
 * each keyed by a TransitionStepStage.
 */
using ZalvaTo.Lib.Core.Enums;
using System.ComponentModel;

namespace ZalvaTo.Lib.Core.Flows.Interfaces
{/// <summary>
/// IFlow interface defines the flow type
/// </summary>
    public interface IFlow : IStep, INotifyPropertyChanged
    {
        void SetInitialStep<Initial>() where Initial : IStep;

        void AddTransition<Current, Next>(TransitionStepStage transitionStepStage)
            where Current : IStep
            where Next : IStep;
    }
}
