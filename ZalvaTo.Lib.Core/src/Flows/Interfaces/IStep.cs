using ZalvaTo.Lib.Core.Enums;
using System.ComponentModel;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Flows.Interfaces
{
    /// <summary>
    /// IStep interface defines each step or stage in the Flow
    /// </summary>
    public interface IStep : INotifyPropertyChanged
    {
        /// <summary>
        /// Upper limit for retries while the step reports Retry.
        /// </summary>
        int RetryMaxCount { get; set; }

        StepStatus Status { get; }

        /// <summary>
        /// Outcome the flow uses to pick the next transition.
        /// </summary>
        TransitionStepStage Stage { get; }

        Task ExecuteAsync();
    }
}
