/*
 * A base step that each concrete step builds on. ExecuteAsync starts timing and marks the step
 * InProcess, and a derived step then calls ChangeStatusAndStage to report a result. BaseFlow reads
 * that Status and Stage to pick the next step.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Flows.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using System.Diagnostics;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using Splat;
using ZalvaTo.Lib.Core.Container;

namespace ZalvaTo.Lib.Core.Flows.Base
{
    public class BaseStep : NotifyPropertyChanged, IStep
    {
        private readonly string TAG = typeof(BaseStep).Name;
        private Stopwatch _stopWatch;
        /// <summary>
        /// Defaults to 3, and BaseFlow compares this limit against its count of consecutive
        /// retries.
        /// </summary>
        private int _defaultRetryMax = 3;
        public int RetryMaxCount
        {
            get => _defaultRetryMax;
            set => _defaultRetryMax = value;
        }

        public StepStatus Status { get => GetPropertyValue(StepStatus.NotStarted); private set => SetPropertyValue(value); }

        public TransitionStepStage Stage { get; private set; }
        protected IPresenter Presenter { get; }
        protected IAnalyticsManager AnalyticsTracker { get; }
        public BaseStep(IPresenter presenter,IAnalyticsManager analyticsTracker)
        {
            AnalyticsTracker = analyticsTracker;
            this.Presenter = presenter;
        }

        /// <summary>
        /// Executes the step asynchronously.
        /// </summary>
        /// <returns></returns>
        public virtual Task ExecuteAsync()
        {
            Logger.Info(TAG,"Step" + GetType().Name + " Start",null);
            _stopWatch = new Stopwatch();
            _stopWatch.Start();
            // An override should call this base first, since it creates the stopwatch that
            // ChangeStatusAndStage uses.
            Status = StepStatus.InProcess;
            return Task.FromResult(true);
        }

        /// <summary>
        /// Changes the status and stage.
        /// </summary>
        /// <param name="status">The status of a step i.e. NotStarted,InProcess,Complete,Failed,Retry.</param>
        /// <param name="stage">The stage of the step.</param>
        public void ChangeStatusAndStage(StepStatus status, TransitionStepStage stage)
        {
            // Stage is set before Status so that the stage is already in place when the status
            // change is raised.
            Stage = stage;
            Status = status;

			if (status == StepStatus.Complete)
            {
                // Completion can only be reported after ExecuteAsync has run, because the
                // stopwatch is created there.
                _stopWatch.Stop();
				Logger.Info(TAG,"Step" + GetType().Name + "Complete: " + _stopWatch.ElapsedMilliseconds.ToString() + " ms", null);
	        }
		}
    }
}
