/*
 * Drives the screen for one candidate plan and the switch or cancel-switch flow for a line. The
 * constructor fixes every display string once from the current and selected plans.
 * SwitchPlanCommand classifies the switch, stores that state, and shows a confirmation alert. The
 * alert's confirm action runs UpdatePlanTask, which reads the stored state to pick the toast and
 * analytics event. CancelSwitchPlanCommand does the same for cancelling a pending change through
 * CancelSwitchPlanTask.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using Unit = System.Reactive.Unit;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class SelectedPlanViewModel : BaseViewModel
    {
        const string TAG = nameof(SelectedPlanViewModel);

        private readonly IAppFeedbackManager _appFeedbackManager = DependencyContainer.Get<IAppFeedbackManager>();

        private readonly IPlanService _planService = DependencyContainer.Get<IPlanService>();

        /// <summary>
        /// Copied from the constructor arguments so the async tasks can run after the alert without
        /// the caller keeping the plans alive.
        /// </summary>
        private readonly string _lineId;
        private readonly string _currentPlanName;
        private readonly decimal _lastBilledPlanAmount;
        private readonly Plan _currentPlan;
        private readonly Plan _selectedPlan;
        private readonly System.Action _onDismiss;

        /// <summary>
        /// Used for the switch time-frame text, the downgrade alert and the downgrade toast date.
        /// </summary>
        private DateTime _nextCycleStartDate;
        /// <summary>
        /// Set by DisplayPlanSwitchAlert and read later by UpdatePlanTask and
        /// HandleAnalyticsForUpdatePlanToasts. The confirm action can only run after the alert, so
        /// the state is already set when those read it.
        /// </summary>
        private PlanSwitchingState _planSwitchState;
        private string _pendingPlanName;

        /// <summary>
        /// currentPlan and selectedPlan.Type are read without null checks, so both plans must be
        /// non-null. The later ?. on selectedPlan never changes the result.
        /// </summary>
        public SelectedPlanViewModel(string lineId, int selectedPlanCost, Plan currentPlan, Plan selectedPlan, System.Action OnDismiss, DateTime nextCycleStartDate)
        {
            _currentPlan = currentPlan;
            _currentPlanName = currentPlan.Name;
            _lastBilledPlanAmount = currentPlan.LastBilledPlanAmount;
            _lineId = lineId;
            // By-the-gig plans show the "starts at" prefix before the cost.
            IsBTGPlan = PlanUtil.IsByTheGigPlan(selectedPlan.Type);
            _selectedPlan = selectedPlan;
            _nextCycleStartDate = nextCycleStartDate;
            _onDismiss = OnDismiss;
            IsPendingPlanChange = selectedPlan?.IsPendingPlanChange ?? false;

            Title = $"{selectedPlan?.Name} {LocalizedStrings.Plan}";

            CurrencySymbol = LocalizedStrings.DollarSign;

            // The displayed cost comes from one of two sources, chosen by a feature flag in
            // DetermineCost.
            Cost = DetermineCost(selectedPlanCost, selectedPlan.Cost);

            LineSubscript = LocalizedStrings.Plan_LineSubscript;

            // Screen readers get the symbol, the cost and the per-line text as one phrase. For
            // example, "$ 30 per line".
            AccessibilityLabel = $"{CurrencySymbol} {Cost} {LocalizedStrings.Plan_PerLine}";

            Description = selectedPlan?.Description;

            SwitchPlanCommand = ReactiveCommand.Create(DisplayPlanSwitchAlert);

            CancelSwitchPlanCommand = ReactiveCommand.Create(DisplayCancelPlanSwitchAlert);

            SwitchPlanButtonText = string.Format(LocalizedStrings.SwitchtoPlanFormat, selectedPlan?.Name);

            StartsAtCopyText = IsBTGPlan ? LocalizedStrings.Plan_StartsAt : string.Empty;

            // A pending change swaps the switch flow for a cancel button and a green note giving
            // the date the change takes effect, in Eastern time.
            if (IsPendingPlanChange)
            {
                CancelPlanSwitchButtonText = LocalizedStrings.Cancel;
                SwitchTimeFrameText = string.Format(LocalizedStrings.Plan_SwitchTimeFrame, _nextCycleStartDate.ToEasternDateTime().ToFullMonthAndDayString());
                PendingChangeTextColor = TextColorType.Green;
            }
        }

        public string Title { get; }

        public string StartsAtCopyText { get; }

        public string CurrencySymbol { get; }

        public string Cost { get; }

        public string LineSubscript { get; }

        public string Description { get; }

        public string SwitchTimeFrameText { get; }

        public string SwitchPlanButtonText { get; }

        public string CancelPlanSwitchButtonText { get; }

        public string AccessibilityLabel { get; set; }

        public TextColorType PendingChangeTextColor { get; set; }

        public bool IsPendingPlanChange { get; }

        public bool IsBTGPlan { get; }

        public ReactiveCommand<Unit, Unit> SwitchPlanCommand { get; }

        public ReactiveCommand<Unit, Unit> CancelSwitchPlanCommand { get; }

        /// <summary>
        /// Set by the host view. ModalDismissed calls it with IsPendingPlanChange when an alert is
        /// dismissed.
        /// </summary>
        public System.Action<bool> OnModalDismissed { get; set; }

        /*
         *
         * Cost fetched via PlansMatrixV2 resource
         *
         */
        private string DetermineCost(int costViaPlansMatrix, decimal costViaV2PlansLineId) => DependencyContainer.Get<IDynamicConfigurationManager>().GetFeatureFlag(FeatureFlagType.StandAloneRatePlanChangeFix) ? $"{costViaPlansMatrix}" : $"{(int)costViaV2PlansLineId}";

        #region Private
        /// <summary>
        /// Tracks the tap, then asks the current plan how a switch to the selected type would be
        /// classified. The result also gives the name of any pending plan it would cancel. An Error
        /// result shows the generic switch-failure modal and stops. Any other result gets its own
        /// alert options, event name and ModalText, all wired to UpdatePlanTask and ModalDismissed.
        /// </summary>
        private void DisplayPlanSwitchAlert()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.ChangePlanButtonAction, new System.Collections.Generic.Dictionary<string, object>
            {
                { AnalyticsVariables.Common.CurrPageElemStdName, _selectedPlan?.Name }
            });

            (_planSwitchState, _pendingPlanName) = _currentPlan.DeterminePlanSwitchState(_selectedPlan.Type);

            // Returning here means no confirmation alert is shown and UpdatePlanTask cannot be
            // started.
            if (_planSwitchState == PlanSwitchingState.Error)
            {
                var alertOptions = GetTaskFailureAlertOptions(_selectedPlan?.Name);
                AlertHandler?.DisplayAlert(AnalyticsManager, alertOptions?.ModalDisplayEventCase, alertOptions?.AlertOptions, alertOptions?.ModalDisplayDynamicVariables);

                return;
            }

            AlertOptions alertOptionBasedOnSwitchState = null;
            string modalDisplayEvent = string.Empty;
            var modalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>();

            switch (_planSwitchState)
            {
                // The ModalText names the pending downgrade being dropped and the target plan,
                // e.g. "Cancel Basic upgrade to Plus".
                case PlanSwitchingState.CancellingDowngradeAndUpgrading:
                    modalDisplayEvent = AnalyticsEvents.SwitchPlans.Modals.CancelDowngradeAndUpgradePlan;
                    alertOptionBasedOnSwitchState = _selectedPlan?.GetPlanCancellingDowngradeAndUpgradingAlertOptions(UpdatePlanTask, _currentPlanName, _lastBilledPlanAmount, _pendingPlanName, AnalyticsManager, ModalDismissed);
                    modalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>
                    {
                        { AnalyticsVariables.Common.ModalText, $"{LocalizedStrings.Cancel} {_pendingPlanName} {LocalizedStrings.UpgradeTo} {_selectedPlan?.Name}" }
                    };
                    break;
                case PlanSwitchingState.Upgrading:
                    modalDisplayEvent = AnalyticsEvents.SwitchPlans.Modals.UpgradePlan;
                    alertOptionBasedOnSwitchState = _selectedPlan?.GetPlanUpgradingAlertOptions(UpdatePlanTask, _currentPlanName, _lastBilledPlanAmount, AnalyticsManager, ModalDismissed);
                    modalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>
                    {
                        { AnalyticsVariables.Common.ModalText, _selectedPlan?.Name }
                    };
                    break;
                case PlanSwitchingState.Downgrading:
                    modalDisplayEvent = AnalyticsEvents.SwitchPlans.Modals.DowngradePlan;
                    // Unlike the other two cases, a downgrade alert gets the next cycle start date
                    // instead of the last billed amount, because it takes effect at that date.
                    alertOptionBasedOnSwitchState = _selectedPlan?.GetPlanDowngradingAlertOptions(UpdatePlanTask, _currentPlanName, _nextCycleStartDate, AnalyticsManager, ModalDismissed);
                    modalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>
                    {
                        { AnalyticsVariables.Common.ModalText, _selectedPlan?.Name }
                    };
                    break;
            }

            AlertHandler?.DisplayAlert(AnalyticsManager, modalDisplayEvent, alertOptionBasedOnSwitchState, modalDisplayDynamicVariables);
        }

        /// <summary>
        /// Shows the "keep plan" confirmation. Its confirm action runs CancelSwitchPlanTask. The
        /// alert's ModalText is the current plan name, because that plan is the one kept.
        /// </summary>
        private void DisplayCancelPlanSwitchAlert()
        {
            AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.PlanSwitchCancelAction, new System.Collections.Generic.Dictionary<string, object>
            {
                { AnalyticsVariables.Common.CurrPageElemStdName, _selectedPlan?.Name }
            });

            var alertOptionForCurrentSwitchState = _selectedPlan?.GetCancelPlanSwitchAlertOptions(_currentPlanName, CancelSwitchPlanTask, _nextCycleStartDate, AnalyticsManager);
            string modalDisplayEvent = AnalyticsEvents.SwitchPlans.Modals.KeepPlan;
            var modalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>
            {
                { AnalyticsVariables.Common.ModalText, _currentPlanName }
            };

            AlertHandler?.DisplayAlert(AnalyticsManager, modalDisplayEvent, alertOptionForCurrentSwitchState, modalDisplayDynamicVariables);

        }

        /// <summary>
        /// HandleUserInitializedAsyncTask awaits the service call and shows the switch-failure
        /// modal on failure. The body runs only when it returns true. After that the plan cache for
        /// the line is refreshed, the feedback prompt is armed, and the owning screen is dismissed.
        /// Then a toast and the analytics events follow.
        /// </summary>
        private async Task UpdatePlanTask()
        {
            if (await HandleUserInitializedAsyncTask(_planService?.UpdatePlanType(_lineId, _selectedPlan.Type), null, GetTaskFailureAlertOptions(_selectedPlan?.Name)))
            {
                CacheRefreshHandler?.TriggerCacheRefresh(CacheRefreshType.PlanChange, _lineId);
                _appFeedbackManager.ShouldAttemptToDisplayDynamicFeedbackAlert = true;
                _onDismiss?.Invoke();
                // Only Downgrading gets the dated toast. Upgrading and
                // CancellingDowngradeAndUpgrading both use the upgrade wording.
                bool isDowngrading = _planSwitchState == PlanSwitchingState.Downgrading;
                var planChangeDowngradeToastString = string.Format(LocalizedStrings.Toast_PlanSwitchDowngrade_Success_Format, _selectedPlan?.Name, _nextCycleStartDate.ToEasternDateTime().ToFullMonthAndDayString());
                var planChangeUpgradeToastString = string.Format(LocalizedStrings.Toast_PlanSwitchUpgrade_Success_Format, _selectedPlan?.Name);
                var toastString = isDowngrading ? planChangeDowngradeToastString : planChangeUpgradeToastString;

                var values = new System.Collections.Generic.Dictionary<string, object>
                {
                    { AnalyticsVariables.Common.ModalText, _planSwitchState == PlanSwitchingState.CancellingDowngradeAndUpgrading ? $"{LocalizedStrings.Cancel} {_pendingPlanName} {LocalizedStrings.UpgradeTo} {_selectedPlan?.Name}" : _selectedPlan?.Name }
                };
                ToastHandler?.PresentToast(toastString);
                HandleAnalyticsForUpdatePlanToasts(values);
            }
        }

        /// <summary>
        /// Tracks the toast event that matches the stored switch state, then tracks ToastCancel on
        /// every call.
        /// </summary>
        private void HandleAnalyticsForUpdatePlanToasts(System.Collections.Generic.Dictionary<string, object> values)
        {
            switch (_planSwitchState)
            {
                case PlanSwitchingState.CancellingDowngradeAndUpgrading:
                    AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.CancelDowngradeUpgradeToast, values);
                    break;
                case PlanSwitchingState.Downgrading:
                    AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.DowngradePlanToast, values);
                    break;
                case PlanSwitchingState.Upgrading:
                    AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.UpgradePlanToast, values);
                    break;
            }
            AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.ToastCancel);
        }

        /// <summary>
        /// Mirrors UpdatePlanTask but cancels the pending change for the line. The feedback flag is
        /// not touched here. The toast names the selected plan, while the analytics ModalText names
        /// the current plan that stays.
        /// </summary>
        private async Task CancelSwitchPlanTask()
        {
            if (await HandleUserInitializedAsyncTask(_planService?.CancelPlanChange(_lineId), null, GetTaskFailureAlertOptions(_selectedPlan?.Name)))
            {
                CacheRefreshHandler?.TriggerCacheRefresh(CacheRefreshType.PlanChange, _lineId);
                _onDismiss?.Invoke();
                var toastString = string.Format(LocalizedStrings.Toast_CancelPlanSwitch_Success_Format, _selectedPlan?.Name);

                var values = new System.Collections.Generic.Dictionary<string, object>
                {
                    { AnalyticsVariables.Common.ModalText, _currentPlanName }
                };
                ToastHandler?.PresentToast(toastString);
                AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.KeepPlanToast, values);
                AnalyticsManager?.Track(AnalyticsEvents.SwitchPlans.Toasts.ToastCancel);
            }
        }

        private void ModalDismissed()
        {
            OnModalDismissed?.Invoke(IsPendingPlanChange);
        }

        /// <summary>
        /// The options come from the shared switch-plan error modal, tagged with the plan name. The
        /// same options serve the Error state and failures of both service calls.
        /// </summary>
        private ErrorModalAlertOptions GetTaskFailureAlertOptions(string planName)
        {
            return new ErrorModalAlertOptions
            {
                AlertOptions = AlertUtil.CreateErrorAlertOptions(ErrorModalType.SwitchPlan, AnalyticsManager),
                ModalDisplayEventCase = AnalyticsEvents.SwitchPlans.Modals.SwitchPlanError,
                ModalDisplayDynamicVariables = new System.Collections.Generic.Dictionary<string, object>
                {
                    { AnalyticsVariables.Common.ModalText, planName }
                }
            };
        }
        #endregion
    }
}
