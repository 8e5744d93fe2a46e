/*
 * Runs a flow as a chain of steps, each resolved from DependencyContainer. Setup has to come
 * before ExecuteAsync: SetInitialStep, an optional SetFailureStep, and AddTransition for each step
 * type. ExecuteAsync then runs the current step and reads the Status and Stage it reports. It
 * moves to the transition that matches, runs the step again on Retry, and switches to the failure
 * step on Failure or on an exception. The flow's own Status, which is raised through
 * NotifyPropertyChanged, ends as Complete unless a failure was recorded. If no initial step was
 * set, the loop never runs and the flow is marked Complete at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Flows.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Container;

namespace ZalvaTo.Lib.Core.Flows.Base
{
    public abstract class BaseFlow : NotifyPropertyChanged, IFlow
    {
        private readonly string TAG = typeof(BaseFlow).Name;

        /// <summary>
        /// Keyed by the type of the current step. A key can hold several transitions, and the first
        /// one whose stage equals the step's reported Stage is used, so a later duplicate with the
        /// same stage is never reached.
        /// </summary>
        private Dictionary<Type, List<ITransition>> _transitions = new Dictionary<Type, List<ITransition>>();

        private IStep _currentStep;
        private IStep _failureStep;

        /// <summary>
        /// Set after every step that returns without throwing, so subclasses can see the last step
        /// that ran.
        /// </summary>
        protected IStep _lastStep;

        public int RetryMaxCount { get; set; }

        public StepStatus Status
        {
            get => GetPropertyValue(StepStatus.NotStarted);
            protected set => SetPropertyValue(value);
        }

        public TransitionStepStage Stage { get; protected set; }

        /// <summary>
        /// Sets the initial step.
        /// </summary>
        /// <typeparam name="TInitial">The type of the initial step.</typeparam>
        public void SetInitialStep<TInitial>() where TInitial : IStep
        {
            _currentStep = DependencyContainer.Get<TInitial>();
        }

        /// <summary>
        /// Sets the failure step.
        /// </summary>
        /// <typeparam name="TFailure">The  type of the failure step.</typeparam>
        public void SetFailureStep<TFailure>() where TFailure : IStep
        {
            _failureStep = DependencyContainer.Get<TFailure>();
        }

        /// <summary>
        /// Adds a transition.
        /// </summary>
        /// <typeparam name="TCurrent">The type of the current step.</typeparam>
        /// <typeparam name="TNext">The type of the next step.</typeparam>
        public void AddTransition<TCurrent, TNext>(TransitionStepStage transitionStepStage) where TCurrent : IStep where TNext : IStep
        {
            BaseTransition<TCurrent, TNext> transition = new BaseTransition<TCurrent, TNext>(transitionStepStage);

            if (!_transitions.ContainsKey(typeof(TCurrent)))
            {
                _transitions[typeof(TCurrent)] = new List<ITransition>();
            }

            _transitions[typeof(TCurrent)].Add(transition);
        }

        /// <summary>
        /// Executes the step asynchronously.
        /// </summary>
        public async virtual Task ExecuteAsync()
        {
            // Counts consecutive Retry results for the current step and resets when that step
            // completes or fails.
            int retryCount = 0;

            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            Logger.Debug(TAG, "Step " + GetType().Name + " Started", null);

            // The loop ends once no transition matches, or once the failure step has been used.
            while (_currentStep != null)
            {
                try
                {
                    await _currentStep.ExecuteAsync();

                    _lastStep = _currentStep;

                    // Any status other than these three cases, such as InProcess, leaves
                    // _currentStep unchanged, so the same step runs again on the next pass.
                    switch (_currentStep.Status)
                    {
                        case StepStatus.Complete:
                            retryCount = 0;
                            _currentStep = GetNextTransitionStep();
                            break;

                        case StepStatus.Failure:
                            retryCount = 0;
                            Status = StepStatus.Failure;
                            break;

                        case StepStatus.Retry:
                            retryCount++;

                            Logger.Debug(TAG, $"Step {_currentStep?.GetType().Name} Retry: {retryCount}", null);

                            // With RetryMaxCount 3, the step runs three times: retries 1 and 2
                            // pass, and the third Retry reaches 3 and fails the flow. A value of 0
                            // fails on the first Retry. A negative value never matches, so
                            // retrying goes on until the step reports something else.
                            if (_currentStep.RetryMaxCount == 0 || retryCount == _currentStep.RetryMaxCount)
                            {
                                Status = StepStatus.Failure;
                            }

                            break;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(TAG,
                        (_currentStep?.GetType().Name ?? "No current step") + " threw an exception of type " + ex.GetType().Name + ".",
                        ex);

                    // An exception is handled the same way as a step that reports Failure.
                    Status = StepStatus.Failure;
                }

                // Status is never reset inside the loop, so after a failure only the failure step
                // runs. On the next pass GetFailureStep returns null once that step has run or left
                // NotStarted, which ends the loop.
                if (Status == StepStatus.Failure)
                {
                    Logger.Debug(TAG, _currentStep?.GetType().Name + " Failure", null);
                    _currentStep = GetFailureStep();
                }
            }

            // The flow is marked Complete only if no failure happened, even when the chain ended
            // because no transition matched.
            if (Status != StepStatus.Failure)
            {
                Status = StepStatus.Complete;
            }

            stopWatch.Stop();
            Logger.Debug(TAG, $"Flow  {GetType().Name} completed in {stopWatch.ElapsedMilliseconds} ms with Status: {Status}", null);
        }

        private IStep GetFailureStep()
        {
            // The debugger break fires only when a debugger is attached, and only when no failure
            // step was set.
            if (_failureStep == null && Debugger.IsAttached)
            {
                Debugger.Break();
                Logger.Debug(TAG, "Flow " + GetType().Name + " failed with no failure step defined.", null);
            }

            // Returns the failure step only if it hasn't started and isn't the step that just
            // failed, so it runs at most once.
            return _failureStep?.Status == StepStatus.NotStarted && _currentStep != _failureStep ? _failureStep : null;
        }

        /// <summary>
        /// Gets the next step from transitions.
        /// </summary>
        /// <returns></returns>
        public IStep GetNextTransitionStep()
        {
            // The lookup uses the step's exact runtime type, so the type must equal the TCurrent
            // that was registered. A null result ends the flow's loop.
            _transitions.TryGetValue(_currentStep.GetType(), out List<ITransition> transitionsList);

            return transitionsList?.FirstOrDefault(t => t.Stage == _currentStep.Stage)?.GetNextStep();
        }
    }
}
