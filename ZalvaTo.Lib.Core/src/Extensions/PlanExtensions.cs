/*
 * Builds the confirmation dialogs for switching plans and classifies the kind of switch being
 * requested. DeterminePlanSwitchState uses IsAnUpgrade and GetPendingChangePlan on the current
 * plan's AvailablePlans. It returns CancellingDowngradeAndUpgrading with the pending plan's name,
 * Upgrading or Downgrading, or None when a lookup fails. Each Get...AlertOptions method fills an
 * AlertOptions with localized text. Its primary button records analytics and then awaits the
 * caller's switch or cancel task. Its secondary button records cancel analytics and finishes at
 * once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class PlanExtensions
    {
        /// <summary>
        /// Tag passed to Logger.Error by the methods that catch exceptions.
        /// </summary>
        static readonly string TAG = nameof(PlanExtensions);

        /// <summary>
        /// Returns a new list holding only the plans whose IsLocked is false. The input list is not
        /// changed.
        /// </summary>
        public static List<AvailablePlanSummary> FilterLockedPlans(this List<AvailablePlanSummary> availablePlans) 
        {
            return availablePlans.Where(plan => plan.IsLocked == false).ToList();
        }

        /// <summary>
        /// Builds the dialog that offers to keep currentPlanName instead of the pending switch to
        /// selectedPlan. The message shows nextCycleStartDate after it passes through
        /// ToEasternDateTime and ToFullMonthAndDayString.
        /// </summary>
        public static AlertOptions GetCancelPlanSwitchAlertOptions(
            this Plan selectedPlan,
            string currentPlanName, 
            Func<Task> cancelSwitchPlanTask,
            DateTime nextCycleStartDate,
            IAnalyticsManager AnalyticsManager,
            Action onDismissed = null)
        {
            return new AlertOptions()
            {
                AlertType = AlertType.Action,
                Title = string.Format(LocalizedStrings.SwitchPlan_CancelSwitchModal_TitleFormat, currentPlanName),
                MessageCollection = new List<string>() { 
                    string.Format(LocalizedStrings.SwitchPlan_CancelSwitchModal_MessageFormat, selectedPlan?.Name, nextCycleStartDate.ToEasternDateTime().ToFullMonthAndDayString())
                },
                PrimaryButtonCallToActionText = string.Format(LocalizedStrings.SwitchPlan_CancelSwitchModal_PrimaryCTAFormat, currentPlanName),
                OnPrimaryButtonCallToAction = async () => {

                    // The analytics page element here is the current plan's name, because this
                    // button keeps that plan. The switch dialogs below use the selected plan's
                    // name.
                    var primaryButtonActionParams = new Dictionary<string, object>{
                        {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStdName, currentPlanName},
                    };

                    // Both events are tracked before the task runs, so they are recorded even if
                    // the task later fails. With no analytics manager they are skipped.
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SwitchPlans.Modals.CTA.ConfirmKeepPlanButtonAction, primaryButtonActionParams);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);

                    // The dialog's async callback completes only after the caller's cancellation
                    // task finishes.
                    await cancelSwitchPlanTask?.Invoke();
                },
                SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
                OnSecondaryButtonCallToAction = () => {
                    // Dismissing through the secondary button records two events: a generic cancel
                    // and a modal cancel.
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction, null);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);
                    // No async work happens here, so an already-completed task is returned.
                    return Task.CompletedTask;
                },
                OnDismissed = onDismissed
            };
        }    

        /// <summary>
        /// Builds the dialog for upgrading while a downgrade is still pending, which replaces that
        /// pending plan. Unlike the other dialogs, it reads selectedPlan.Name and PlanChangePrice
        /// directly.
        /// </summary>
        public static AlertOptions GetPlanCancellingDowngradeAndUpgradingAlertOptions(
            this Plan selectedPlan,
            Func<Task> updatePlanTask,
            string currentPlanName,
            decimal lastBilledPlanAmount,
            string pendingPlanName,
            IAnalyticsManager AnalyticsManager,
            Action onDismissed = null)
        {
            // Format arguments by index: {0} pending plan, {1} selected plan, {2} last billed
            // amount, {3} current plan, {4} selected plan's change price. The amounts pass through
            // ToAmountWithDollarSignString.
            var description1 = string.Format(
                        LocalizedStrings.SwitchPlan_CancelDowngrade_and_UpgradeModalDescription1,
                        pendingPlanName,
                        selectedPlan.Name,
                        lastBilledPlanAmount.ToAmountWithDollarSignString(),
                        currentPlanName,
                        selectedPlan.PlanChangePrice.ToAmountWithDollarSignString());

            var description2 = LocalizedStrings.SwitchPlan_CancelDowngrade_and_UpgradeModalDescription2;

            return new AlertOptions
            {
                AlertType = AlertType.Action,
                Title = string.Format(LocalizedStrings.SwitchPlan_Modal_Title_Format, selectedPlan?.Name),
                MessageCollection = new List<string> { description1, description2 },
                PrimaryButtonCallToActionText = LocalizedStrings.Plan_Switch,
                SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
                DisclaimerText = LocalizedStrings.SwitchPlan_Disclaimer,
                DisclaimerAccessibilityText = $"{LocalizedStrings.SwitchPlan_DisclaimerAsteriskForAccessibility}, {LocalizedStrings.SwitchPlan_DisclaimerTextForAccessibility}",
                OnPrimaryButtonCallToAction = async () =>
                {
                    // The analytics steps here match GetCancelPlanSwitchAlertOptions, except that
                    // the confirm event is the switch-plan one and the element name is the
                    // selected plan.
                    var primaryButtonActionParams = new Dictionary<string, object>{
                        {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStdName, selectedPlan?.Name},
                    };

                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SwitchPlans.Modals.CTA.ConfirmSwitchPlanButtonAction, primaryButtonActionParams);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);

                    // updatePlanTask is awaited last, after both analytics events have been
                    // recorded.
                    await updatePlanTask?.Invoke();
                },
                OnSecondaryButtonCallToAction = () => {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction, null);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);
                    return Task.CompletedTask;
                },
                OnDismissed = onDismissed
            };
        }

        /// <summary>
        /// Builds the plain upgrade dialog. Its message gives the last billed amount, the current
        /// plan and the selected plan's change price. Apart from the text, its buttons, disclaimer
        /// and analytics match the cancel-downgrade dialog.
        /// </summary>
        public static AlertOptions GetPlanUpgradingAlertOptions(
            this Plan selectedPlan, 
            Func<Task> updatePlanTask,
            string currentPlanName,
            decimal lastBilledPlanAmount,
            IAnalyticsManager AnalyticsManager,
            Action onDismissed = null)
        {
            // PlanChangePrice is read through ?., so a null selectedPlan gives a null format
            // argument rather than an exception.
            var message = string.Format(LocalizedStrings.SwitchPlan_Upgrade_Modal_Description1, lastBilledPlanAmount.ToAmountWithDollarSignString(), currentPlanName, selectedPlan?.PlanChangePrice.ToAmountWithDollarSignString());
            var message2 = string.Format(LocalizedStrings.SwitchPlan_Upgrade_Modal_Description2);
            return new AlertOptions()
            {
                AlertType = AlertType.Action,
                Title = string.Format(LocalizedStrings.SwitchPlan_Modal_Title_Format, selectedPlan?.Name),
                MessageCollection = new List<string>() { message, message2 },
                PrimaryButtonCallToActionText = LocalizedStrings.Plan_Switch,
                SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
                DisclaimerText = LocalizedStrings.SwitchPlan_Disclaimer,
                DisclaimerAccessibilityText = $"{LocalizedStrings.SwitchPlan_DisclaimerAsteriskForAccessibility}, {LocalizedStrings.SwitchPlan_DisclaimerTextForAccessibility}",
                OnPrimaryButtonCallToAction = async () =>
                {
                    var primaryButtonActionParams = new Dictionary<string, object>{
                        {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStdName, selectedPlan?.Name},
                    };

                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SwitchPlans.Modals.CTA.ConfirmSwitchPlanButtonAction, primaryButtonActionParams);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);

                    await updatePlanTask?.Invoke();
                },
                OnSecondaryButtonCallToAction = () => {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction, null);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);
                    return Task.CompletedTask;
                },
                OnDismissed = onDismissed
            };
        }

        /// <summary>
        /// Builds the downgrade dialog. Its single message gives the next cycle start date and the
        /// current plan name, and it shows no prices.
        /// </summary>
        public static AlertOptions GetPlanDowngradingAlertOptions(
            this Plan selectedPlan, 
            Func<Task> updatePlanTask,
            string currentPlanName,
            DateTime nextCycleStartDate,
            IAnalyticsManager AnalyticsManager,
            Action onDismissed = null)
        {
            // Format arguments: {0} the date after ToEasternDateTime and ToFullMonthAndDayString,
            // {1} the current plan name.
            var message = $"{string.Format(LocalizedStrings.SwitchPlan_Downgrade_Modal_Description, nextCycleStartDate.ToEasternDateTime().ToFullMonthAndDayString(), currentPlanName)}";
            return new AlertOptions()
            {
                AlertType = AlertType.Action,
                Title = string.Format(LocalizedStrings.SwitchPlan_Modal_Title_Format, selectedPlan?.Name),
                MessageCollection = new List<string>() { message },
                PrimaryButtonCallToActionText = LocalizedStrings.Plan_Switch,
                SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
                DisclaimerText = LocalizedStrings.SwitchPlan_Disclaimer,
                DisclaimerAccessibilityText = $"{LocalizedStrings.SwitchPlan_DisclaimerAsteriskForAccessibility}, {LocalizedStrings.SwitchPlan_DisclaimerTextForAccessibility}",
                OnPrimaryButtonCallToAction = async () =>
                {
                    var primaryButtonActionParams = new Dictionary<string, object>{
                        {AnalyticsConstantsFile.AnalyticsVariables.Common.CurrPageElemStdName, selectedPlan?.Name},
                    };

                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.SwitchPlans.Modals.CTA.ConfirmSwitchPlanButtonAction, primaryButtonActionParams);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);

                    await updatePlanTask?.Invoke();
                },
                OnSecondaryButtonCallToAction = () => {
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction, null);
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ModalCancel, null);
                    return Task.CompletedTask;
                },
                OnDismissed = onDismissed
            };
        }

        /// <summary>
        /// Returns the first available plan of the given type. A null plan or a null AvailablePlans
        /// gives null. If no plan matches, First throws InvalidOperationException, and nothing here
        /// catches it.
        /// </summary>
        public static Plan GetSelectedAvailablePlan(this Plan currentplan, PlanType selectedPlanType)
        {
            return currentplan?.AvailablePlans?.Where((plan) => plan.Type == selectedPlanType)?.First();
        }

        /// <summary>
        /// Returns the first available plan flagged IsPendingPlanChange. It returns null when there
        /// is none, when the inputs are null, or when the lookup throws, after logging.
        /// </summary>
        public static Plan GetPendingChangePlan(this Plan currentplan)
        {
            try
            {
                return currentplan?.AvailablePlans?.FirstOrDefault(plan => plan.IsPendingPlanChange);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "GetPendingChangePlan() Failed: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Example: with no pending plan and a selected type whose IsUpgrade is true, the result is
        /// (Upgrading, ""). With a pending plan of another type and an upgrade, it is
        /// (CancellingDowngradeAndUpgrading, pending name).
        /// </summary>
        public static (PlanSwitchingState planSwitchingState, string planSwitchingName) DeterminePlanSwitchState(this Plan currentplan, PlanType selectedPlanType)
        {
            try
            {
                // A null current plan counts as not an upgrade, so it falls through to
                // Downgrading.
                var isAnUpgrade = currentplan?.IsAnUpgrade(selectedPlanType) ?? false;
                var pendingPlanChange = currentplan?.GetPendingChangePlan();

                // A pending plan of the same type as the selection does not count as a cancel.
                // Such a choice is treated as a plain upgrade or downgrade.
                if (pendingPlanChange != null && !(pendingPlanChange.Type == selectedPlanType) && isAnUpgrade)
                {
                    return (PlanSwitchingState.CancellingDowngradeAndUpgrading, pendingPlanChange?.Name);
                }
                else if (isAnUpgrade)
                {
                    return (PlanSwitchingState.Upgrading, string.Empty);
                }

                // Any case that is not an upgrade ends here, including a null current plan.
                return (PlanSwitchingState.Downgrading, string.Empty);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "DeterminePlanSwitchState() Failed: ", ex);
                // Only here is the name null and not empty. The catch covers, among other cases,
                // IsAnUpgrade throwing when no available plan has the selected type.
                return (PlanSwitchingState.None, null);
            }
        }

        /// <summary>
        /// Reads IsUpgrade from the first available plan of the selected type. A null
        /// AvailablePlans or no matching plan throws, and the exception is logged and thrown again
        /// to the caller.
        /// </summary>
        static bool IsAnUpgrade(this Plan currentplan, PlanType selectedPlanType)
        {
            try
            {
                return currentplan.AvailablePlans.First(plan => plan.Type == selectedPlanType).IsUpgrade;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "IsAnUpgrade() Failed: ", ex);
                throw ex;
            }
        }
    }
}
