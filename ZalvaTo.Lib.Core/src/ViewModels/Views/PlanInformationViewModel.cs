/*
 * Builds the view model for one row of a plan list by comparing that row's plan with the account's
 * active plan. It turns the comparison into display text and into flags for which actions are
 * allowed. Its two commands open confirmation alerts through AlertHandler. The primary button
 * records analytics and calls a callback supplied by the caller. The secondary button records the
 * cancellation and invokes OnUserDismiss. Analytics are sent when an alert opens, when it is
 * confirmed and when it is cancelled, and each time the values come from the same three-way
 * branch: a by-the-gig row, keeping unlimited, or switching to unlimited.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class PlanInformationViewModel : BaseViewModel
    {
        /// <summary>
        /// The plan this row displays; every type check and analytics branch below reads this
        /// plan's Type.
        /// </summary>
        readonly Plan _thisPlan;
        /// <summary>
        /// The account's active plan; its IsLocked flag blocks switching from every row and feeds
        /// the details text.
        /// </summary>
        readonly Plan _activePlan;
        /// <summary>
        /// Date of the next billing cycle, formatted into the details text and alert messages.
        /// </summary>
        readonly DateTime _nextCycleStartDate;
        /// <summary>
        /// Called with this row's plan type once the user confirms a switch; the caller decides
        /// what a switch does.
        /// </summary>
        readonly Func<PlanType, Task> _onChangePlan;
        readonly Func<Task> _onKeepUnlimited;

        public PlanInformationViewModel(Plan activePlan, Plan thisPlan, DateTime nextCycleStartDate, Func<PlanType, Task> onChangePlan, Func<Task> onKeepUnlimited)
        {
            _thisPlan = thisPlan;
            _activePlan = activePlan;
            // Computed once by comparing only Type, so any row whose plan shares the active plan's
            // type counts as current.
            IsCurrentPlan = thisPlan.Type == activePlan.Type;
            _nextCycleStartDate = nextCycleStartDate;
            _onChangePlan = onChangePlan;
            _onKeepUnlimited = onKeepUnlimited;
        }

        #region Properties

        public string PlanName => _thisPlan?.Name;

        public string CurrentPlanText => LocalizedStrings.Plan_CurrentPlan;

        public string CurrentPlanImageName => "ki_checkmark_circle_f";

        public string GoByTheGigText => LocalizedStrings.Plan_GoByTheGig;

        public string GoUnlimitedText => LocalizedStrings.Plan_GoUnlimited;

        public string KeepUnlimitedText => LocalizedStrings.Plan_KeepUnlimited;

        public string PriceText => PlanUtil.DeterminePlanPriceText(_thisPlan);

        public string PriceAccessibilityText => PlanUtil.DeterminePlanPriceAccessibilityText(_thisPlan);

        /// <summary>
        /// The same plan renders different details depending on whether it is the current row and
        /// whether the active plan is locked.
        /// </summary>
        public string PlanDetailsText => PlanUtil.DeterminePlanDetailsText(_thisPlan, IsCurrentPlan, _activePlan.IsLocked, _nextCycleStartDate);

        public string PlanChangeButtonText => PlanUtil.IsByTheGigPlan(_thisPlan.Type) ? GoByTheGigText : GoUnlimitedText;

        public bool IsCurrentPlan { get; }

        bool CanGoByTheGig => CanSwitchPlans && PlanUtil.IsByTheGigPlan(_thisPlan.Type);

        /// <summary>
        /// All three conditions must hold. For example, if the active plan is locked, this is false
        /// for every row, including rows whose plans are not marked pending.
        /// </summary>
        public bool CanSwitchPlans => !IsCurrentPlan && !_thisPlan.IsPendingPlanChange && !_activePlan.IsLocked;

        /// <summary>
        /// True only on the current row when it is an unlimited plan with a pending change. This
        /// state is also what routes the analytics helpers to their keep-unlimited branch.
        /// </summary>
        public bool CanKeepUnlimited => IsCurrentPlan && PlanUtil.IsUnlimitedPlan(_thisPlan.Type) && PlanUtil.IsPendingPlanChange(_thisPlan);

        /// <summary>
        /// Each read creates a new ReactiveCommand instance, so a view that binds once keeps the
        /// instance it got on that read.
        /// </summary>
        public ReactiveCommand<Unit, Unit> KeepUnlimitedCommand => ReactiveCommand.Create(DisplayKeepUnlimited);

        public ReactiveCommand<Unit, Unit> ChangePlanCommand => ReactiveCommand.Create(DisplayChangePlan);

        #endregion

        /// <summary>
        /// Invoked when the user cancels either alert; it is also passed as the alert's OnDismissed
        /// handler.
        /// </summary>
        public Action OnUserDismiss { get; set; }

        /// <summary>
        /// On the current row this produces "PlanName, CurrentPlanText"; on other rows it is the
        /// plan name alone.
        /// </summary>
        public string PlanNameAccessibilityText => IsCurrentPlan ?
                                  string.Format("{0}, {1}", PlanName, CurrentPlanText) :
                                  PlanName;

        string AlertTitle => PlanUtil.IsByTheGigPlan(_thisPlan.Type) ?
                    LocalizedStrings.Plan_SwitchDetailsFormat :
                    LocalizedStrings.Plan_SwitchToUnlimited;

        /// <summary>
        /// The by-the-gig message embeds the next cycle date, while the unlimited message is a
        /// fixed string with no date.
        /// </summary>
        string AlertBody => PlanUtil.IsByTheGigPlan(_thisPlan.Type) ?
                    string.Format(LocalizedStrings.Plan_UntilUnlimitedSwitch, _nextCycleStartDate.ToFullMonthAndDayString()) :
                    LocalizedStrings.Plan_UnlimitedSwitchImmediately;

        /// <summary>
        /// Opens the keep-unlimited alert, whose message includes the next cycle date.
        /// </summary>
        void DisplayKeepUnlimited()
        {
            var alertOption = new AlertOptions
            {
                AlertType = AlertType.Action,
                Title = LocalizedStrings.Plan_KeepUnlimitedTitle,
                Message = string.Format(LocalizedStrings.Plan_KeepUnlimitedMessageFormat, _nextCycleStartDate.ToFullMonthAndDayString()),
                PrimaryButtonCallToActionText = LocalizedStrings.Plan_KeepUnlimitedConfirm,
                SecondaryButtonCallToActionText = LocalizedStrings.Plan_KeepUnlimitedCancel,
                OnPrimaryButtonCallToAction = async () =>
                {
                    TrackPlanSwitchConfirmation();
                    // The confirmation is tracked before the callback runs, so it is recorded even
                    // if the callback fails.
                    if (_onKeepUnlimited != null)
                        await _onKeepUnlimited?.Invoke();
                },
                OnSecondaryButtonCallToAction = () =>
                {
                    TrackPlanCancelSwitchConfirmation();
                    OnUserDismiss?.Invoke();
                    return Task.CompletedTask;
                },
                OnDismissed = OnUserDismiss
            };

            // The alert appears only when AlertHandler is set, but the tracking call below runs
            // either way.
            AlertHandler?.ShowAlert(alertOption, false);

            TrackChangePlanModals();
        }

        /// <summary>
        /// Opens the switch alert, taking its title and body from the row's plan type.
        /// </summary>
        void DisplayChangePlan()
        {
            var alertOption = new AlertOptions
            {
                Title = AlertTitle,
                Message = AlertBody,
                AlertType = AlertType.Action,
                PrimaryButtonCallToActionText = LocalizedStrings.Plan_Switch,
                SecondaryButtonCallToActionText = LocalizedStrings.Alert_Cancel,
                OnPrimaryButtonCallToAction = () =>
                {
                    TrackPlanSwitchConfirmation();
                    // The target is this row's plan, _thisPlan. The returned task is not
                    // awaited, so the dialog callback completes at once.
                    _onChangePlan?.Invoke(_thisPlan.Type);
                    return Task.CompletedTask;
                },
                OnSecondaryButtonCallToAction = () =>
                {
                    TrackPlanCancelSwitchConfirmation();
                    OnUserDismiss?.Invoke();
                    return Task.CompletedTask;
                },
                OnDismissed = OnUserDismiss
            };

            AlertHandler?.ShowAlert(alertOption, false);

            TrackChangePlanModals();
        }

        /// <summary>
        /// Records that a plan alert was shown. The by-the-gig test comes first, so a by-the-gig
        /// row never reaches the keep-unlimited branch.
        /// </summary>
        void TrackChangePlanModals()
        {
            var modalDictionary = new Dictionary<string, object>();
            var buttonDictionary = new Dictionary<string, object>();

            if (PlanUtil.IsByTheGigPlan(_thisPlan.Type))
            {
                buttonDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.ByTheGig);
                modalDictionary.Add(AnalyticsConstants.Variables.ChangePlan.ModalName, AnalyticsConstants.Values.Activity.ChangePlan.SwitchToBTGModal);
            }
            else if (CanKeepUnlimited)
            {
                // In the keep-unlimited branch the button event is sent here with no data, and
                // buttonDictionary stays empty.
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.KeepUnlimitedButtonAction, null);
                modalDictionary.Add(AnalyticsConstants.Variables.ChangePlan.ModalName, AnalyticsConstants.Values.Activity.ChangePlan.KeepUnlimitedModal);
            }
            else
            {
                buttonDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.Unlimited);
                modalDictionary.Add(AnalyticsConstants.Variables.ChangePlan.ModalName, AnalyticsConstants.Values.Activity.ChangePlan.SwitchToUnlimitedModal);
            }

            // Skipped in the keep-unlimited case, where buttonDictionary stays empty, so the
            // button event is not sent twice.
            if (buttonDictionary.Count > 0)
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.ChangePlanButtonAction, buttonDictionary);

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.ChangePlanModals, modalDictionary);
        }

        /// <summary>
        /// Records which of the three confirmations the user chose, using the same branch order as
        /// TrackChangePlanModals.
        /// </summary>
        void TrackPlanSwitchConfirmation()
        {
            var trackDictionary = new Dictionary<string, object>();

            if (PlanUtil.IsByTheGigPlan(_thisPlan.Type))
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.SwitchToBTGConfirmation);
            }
            else if (CanKeepUnlimited)
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.KeepUnlimitedConfirmation);
            }
            else
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.SwitchToULMConfirmation);
            }

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.ConfirmPlanSwitchAction, trackDictionary);
            // The common modal-cancel event is sent after a confirmation as well as after a
            // cancellation.
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
        }

        /// <summary>
        /// Records which of the three alerts the user cancelled, using the same branch order as the
        /// other two tracking helpers.
        /// </summary>
        void TrackPlanCancelSwitchConfirmation()
        {
            var trackDictionary = new Dictionary<string, object>();

            if (PlanUtil.IsByTheGigPlan(_thisPlan.Type))
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.CancelSwitchToBTG);
            }
            else if (CanKeepUnlimited)
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.CancelKeepUnlimited);
            }
            else
            {
                trackDictionary.Add(AnalyticsConstants.Variables.ChangePlan.CurrPageElemStdName, AnalyticsConstants.Values.Activity.ChangePlan.CancelSwitchToULM);
            }

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.ChangePlan.PlanSwitchCancelAction, trackDictionary);
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, null);
        }
    }
}
