/*
 * Builds the "line info" screen for one phone line. NewInstance resolves the view model from the
 * container and sets the line id. The load override fetches usage history for that line, then
 * fills two lists of selectable rows and the switch-plan section from the loaded line summary and
 * device. Each row's selection handler records an analytics event and then calls a navigation
 * callback that the owner has assigned.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class AccountLineViewModel : BaseLineViewModel
    {
        /// <summary>
        /// Usage history for LineId, replaced on each load; only its count is read, to decide
        /// whether the past-usage row is shown.
        /// </summary>
        IList<Usage> _usages;
        private readonly SingleElementViewModel _planDetailsSingleElementViewModel;
        private readonly SingleElementViewModel _promotionalSingleElementViewModel;
        private readonly SingleElementViewModel _globalServicesSingleElementViewModel;
        private readonly SingleElementViewModel _pastDataUsageSingleElementViewModel;
        private readonly IUsageService _usageService = DependencyContainer.Get<IUsageService>();

        public IList<SingleElementViewModel> LineInfoViewModels { get; private set; } = new List<SingleElementViewModel>();

        public IList<SingleElementViewModel> GlobalAndPromotionViewModels { get; private set; } = new List<SingleElementViewModel>();

        public static AccountLineViewModel NewInstance(string lineId, bool shouldNotNavigateForward = false)
        {
            // Properties are set after resolution, so LineId must be assigned here before loading,
            // because the load step passes it to the usage service.
            var viewModel = DependencyContainer.Get<AccountLineViewModel>();
            viewModel.LineId = lineId;
            viewModel.ShouldNotNavigateForward = shouldNotNavigateForward;
            return viewModel;
        }

        public AccountLineViewModel()
        {
            ScreenTitle = LocalizedStrings.AccountLine_LineInfo;

            // The four row view models are created once and reused; the setup methods only clear
            // and re-add them to the lists, so reloading never creates duplicate rows.
            _planDetailsSingleElementViewModel = new SingleElementViewModel(
                LocalizedStrings.AccountLine_ViewPlanDetails, string.Empty, false, false, false, false)
            {
                OnElementSelected = ViewPlanDetails
            };

            _pastDataUsageSingleElementViewModel = new SingleElementViewModel(
                LocalizedStrings.AccountLine_ViewPastDataUsage, string.Empty, false, true, false, false)
            {
                OnElementSelected = ViewPastDataUsage
            };

            _promotionalSingleElementViewModel = new SingleElementViewModel(
                LocalizedStrings.AccountLine_ViewPromotionalDetails, String.Empty, false, false, false, false)
            {
                OnElementSelected = ViewPromotionDetails
            };

            _globalServicesSingleElementViewModel = new SingleElementViewModel(
                LocalizedStrings.AccountLine_ViewInternationalServices, String.Empty, false, true, false, false)
            {
                OnElementSelected = ViewGlobalServices
            };

        }

        SwitchPlanSectionViewModel _switchPlanSectionViewModel;
        public SwitchPlanSectionViewModel SwitchPlanSectionViewModel
        {
            get => _switchPlanSectionViewModel;
            set => SetProperty(ref _switchPlanSectionViewModel, value);
        }

        bool _hasSwitchPlanSection;
        public bool HasSwitchPlanSection
        {
            get => _hasSwitchPlanSection;
            set => SetProperty(ref _hasSwitchPlanSection, value);
        }

        /// <returns>True if Line ViewModel was loaded successfully.</returns>
        protected override async Task<bool> LoadAdditionalLineViewModelInfo()
        {
            // The usage result must be stored before SetupLineInfoViewModels runs, since that
            // method reads _usages.
            _usages = await _usageService.GetUsage(LineId);
            SetupLineInfoViewModels();
            SetupGlobalAndPromotionViewModels();
            SetupSwitchPlanSectionViewModel(LineId, LineSummary?.AvailablePlansSummary);

            return true;
        }

        private void SetupSwitchPlanSectionViewModel(string lineId, List<AvailablePlanSummary> availablePlans)
        {
            // The section is shown only when the plan list is non-null and at least one plan
            // survives FilterLockedPlans; a null filter result compares as false. For example,
            // three plans that are all filtered out leave HasSwitchPlanSection false.
            HasSwitchPlanSection = availablePlans != null ? availablePlans.FilterLockedPlans()?.Count > 0 : false;
            // The throttled warning needs all three conditions: the line is active, the current
            // plan is a by-the-gig plan, and the line is throttled.
            var showThrottledWarning = LineSummary.LineStatus == LineStatusType.Active && PlanUtil.IsByTheGigPlan(LineSummary.CurrentPlanType) && LineSummary.Throttled;
            SwitchPlanSectionViewModel = new SwitchPlanSectionViewModel(lineId, availablePlans, showThrottledWarning);
        }

        /// <summary>
        /// Navigation callbacks set by the screen's owner; when one is null, selecting its row only
        /// records the analytics event.
        /// </summary>
        public Action OnViewGlobalServices { get; set; }

        public Action<PlanType, string> OnViewPlanDetails { get; set; }

        public Action<BaseDevice> OnViewPromotionDetails { get; set; }

        public Action<string> OnViewPastDataUsage { get; set; }

        public Action<string, DateTime> OnViewChangePlan { get; set; }

        void ViewPlanDetails()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.LineDetails.ViewPlanDetailsAction);
            OnViewPlanDetails?.Invoke(LineSummary.CurrentPlanType, LineSummary?.CurrentPlanName);
        }

        void ViewPromotionDetails()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.LineDetails.ViewPromotionalDetailsAction);
            OnViewPromotionDetails?.Invoke(BaseDevice);
        }

        void ViewGlobalServices()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.LineDetails.ViewInternationalServicesAction);
            OnViewGlobalServices?.Invoke();
        }

        void ViewPastDataUsage()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.LineDetails.ViewPastDataUsageAction);
            OnViewPastDataUsage?.Invoke(LineId);
        }

        private void SetupLineInfoViewModels()
        {
            // Plan details always comes first. Past data usage is added only when more than one
            // usage entry exists, so a null list or a single entry shows one row and two entries
            // show both.
            LineInfoViewModels?.Clear();
            LineInfoViewModels?.Add(_planDetailsSingleElementViewModel);
            if (_usages?.Count > 1)
                LineInfoViewModels?.Add(_pastDataUsageSingleElementViewModel);
        }

        private void SetupGlobalAndPromotionViewModels()
        {
            GlobalAndPromotionViewModels.Clear();

            // The promotional row needs the feature flag on and a device with a promotion; a null
            // BaseDevice counts as having no promotion.
            if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.ViewPromotionalDetails) && (BaseDevice?.HasPromotion ?? false))
            {
                GlobalAndPromotionViewModels?.Add(_promotionalSingleElementViewModel);
            }

            // The international services row is always added last, after the promotional row if
            // that row is present.
            GlobalAndPromotionViewModels?.Add(_globalServicesSingleElementViewModel);
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.LineDetails.PageView;
    }
}
