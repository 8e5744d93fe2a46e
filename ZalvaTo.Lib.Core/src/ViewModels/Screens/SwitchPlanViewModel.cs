/*
 * Builds the plan-switch screen for one account line. Start awaits the base start and then
 * LoadData, which runs inside HandleLoadData. It fetches the line's current plan, its usage and
 * the cost of the chosen plan type in parallel, and then fetches description components for the
 * current plan's type. The results become a SelectedPlanViewModel and a
 * SwitchPlanHowItWorksSectionViewModel, both exposed as change-notifying properties. Analytics
 * values (the new plan name as page title, the current plan name as extra info) go into a
 * dictionary that HandleLoadData gets through a function returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// <see cref="SwitchPlanViewModel"/> provides a way to maintain the data needed for a line of service of a customers account.
    /// </summary>
    public class SwitchPlanViewModel : ScreenViewModel
    {
        #region Service Fields
        private readonly IPlanService _planService = DependencyContainer.Get<IPlanService>();
        private readonly IUsageService _usageService = DependencyContainer.Get<IUsageService>();
        #endregion

        #region Private Fields
        /// <summary>
        /// The line id keys the plan and usage lookups and is handed on to the selected-plan child
        /// view model.
        /// </summary>
        private readonly string _lineId;
        /// <summary>
        /// The chosen plan type drives the cost lookup and picks the matching available plan from
        /// the current plan.
        /// </summary>
        private readonly PlanType _selectedPlanType;

        private SelectedPlanViewModel _selectedPlanViewModel;
        private SwitchPlanHowItWorksSectionViewModel _howItWorksSectionViewModel;
        #endregion

        #region ScreenViewModel Abstract and Inherited Properties
        /// <summary>
        /// Initialized analytics id
        /// </summary>
        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.ChangePlan.PageView;
        #endregion

        #region Constructor
        public SwitchPlanViewModel(string lineId, PlanType selectedPlanType)
        {
            _lineId = lineId;
            _selectedPlanType = selectedPlanType;
            ScreenTitle = LocalizedStrings.AccountLine_PlanDetails;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ScreenViewModel initialization after navigation.
        /// </summary>
        /// <returns></returns>
        public override async Task Start()
        {
            // The base start is awaited first, so the base initialization finishes before any data
            // loading begins.
            await base.Start();
            await LoadData();
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Selected plan view model
        /// </summary>
        public SelectedPlanViewModel SelectedPlanViewModel
        {
            get => _selectedPlanViewModel;
            set => SetProperty(ref _selectedPlanViewModel, value);
        }

        /// <summary>
        /// How it works section view model
        /// </summary>
        public SwitchPlanHowItWorksSectionViewModel HowItWorksSectionViewModel
        {
            get => _howItWorksSectionViewModel;
            set => SetProperty(ref _howItWorksSectionViewModel, value);
        }

        /// <summary>
        /// Dismiss action
        /// </summary>
        public Action OnDismiss { get; set; }
        #endregion

        #region Private Methods
        /// <summary>
        /// Load data method calls the handle load data.
        /// </summary>
        /// <returns></returns>
        private async Task LoadData()
        {
            var values = new Dictionary<string, object>();
            await HandleLoadData(
                async () =>
                {
                    // All three tasks start before the first await, so they run concurrently. If
                    // any of them faults, WhenAll throws and the rest of this lambda is skipped.
                    // After WhenAll returns, the Result reads below do not block.
                    var getPlanTask = _planService.GetPlan(_lineId);
                    var getUsageTask = _usageService.GetUsage(_lineId);
                    var getPlanCostTask = _planService?.GetPlanCost(_selectedPlanType);
                    await Task.WhenAll(getUsageTask, getPlanTask, getPlanCostTask);

                    var currentPlan = getPlanTask.Result;
                    var usages = getUsageTask.Result;
                    // The next cycle starts the day after the first usage entry's cycle end,
                    // converted with ToEasternDateTime. For example, a cycle ending on the 14th
                    // gives a start on the 15th. Only the first entry is used. A null or empty
                    // usage list yields default(DateTime).
                    var newCycleStartDate = usages?.FirstOrDefault()?.CycleEndDate.ToEasternDateTime().AddDays(1) ?? default;
                    // This is null when the current plan is null.
                    var selectedAvailablePlan = currentPlan?.GetSelectedAvailablePlan(_selectedPlanType);
                    // Get plan information
                    var plan = currentPlan;
                    var newPlan = selectedAvailablePlan;
                    var netCost = getPlanCostTask.Result;
                    // Either name is added as null when its plan is missing.
                    values.Add(AnalyticsVariables.Common.CurrentPageTitle, newPlan?.Name);
                    values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo, plan?.Name);

                    // Get how it works information
                    var componentType = PlanDescriptionComponentType.ChangePlanDescription;
                    // This call runs only after the parallel fetches, because it needs the current
                    // plan's type. The components describe the current plan, not the selected one.
                    var components = await _planService.GetPlanDescriptionComponents(plan.Type, componentType);

                    // Update the view
                    SelectedPlanViewModel = new SelectedPlanViewModel(_lineId, netCost, plan, newPlan, Dismiss, newCycleStartDate)
                    {
                        AlertHandler = AlertHandler,
                        CacheRefreshHandler = this,
                        ToastHandler = ToastHandler
                    };
                    // Both properties go through SetProperty, so bound views are notified as each
                    // one is replaced.
                    HowItWorksSectionViewModel = new SwitchPlanHowItWorksSectionViewModel(components);

                    // Handle app feedback
                    await HandleAppFeedback(true);
                },
                () => values);
        }

        /// <summary>
        /// OnDismiss is read when the dismiss runs, not when this method is passed to the child, so
        /// it may be assigned after loading. With no handler set, dismissing does nothing.
        /// </summary>
        private void Dismiss() { OnDismiss?.Invoke(); }
        #endregion
    }
}
