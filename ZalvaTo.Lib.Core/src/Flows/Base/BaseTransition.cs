/*
 * A typed link from one step type to the next, used by BaseFlow. Its Stage decides which
 * transition a step's reported stage picks.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Flows.Interfaces;
using ZalvaTo.Lib.Core.Helpers;

namespace ZalvaTo.Lib.Core.Flows.Base
{
    public class BaseTransition<TCurrent, TNext> : ITransition<TCurrent, TNext>
        where TCurrent : IStep
        where TNext : IStep
    {
        public TransitionStepStage Stage { get; private set; }

        public BaseTransition(TransitionStepStage stage)
        {
            Stage = stage;
        }

        /// <summary>
        /// Gets the current step.
        /// </summary>
        /// <returns></returns>
        public IStep GetCurrentStep() => DependencyContainer.Get<TCurrent>();

        /// <summary>
        /// Gets the next step.
        /// </summary>
        /// <returns></returns>
        public IStep GetNextStep() => DependencyContainer.Get<TNext>();        
    }
}
