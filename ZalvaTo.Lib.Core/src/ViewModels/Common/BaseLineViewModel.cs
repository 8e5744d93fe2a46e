/*
 * Backs a single line's detail screen: it loads the account line summary, the activity summary and
 * the device for LineId, then builds the child section view models and their visibility flags.
 * Start runs the base start and then LoadData, which runs one ordered sequence through
 * HandleLoadData: fetch data, call the subclass hook, build each section, then handle app
 * feedback. The sections read the shared BaseDevice, LineSummary, ActivitySummary and Device
 * properties, plus IsWatchLine and ShouldNotNavigateForward. Navigation goes out through the
 * Action properties that callers assign. The analytics overrides report the plan name, the device
 * brand and model, and a payment type taken from the same loaded data.
 */
using Ninject;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    public abstract class BaseLineViewModel : ScreenViewModel
    {
        private LineViewModel _lineViewModel;
        private DeviceDetailsViewModel _deviceDetailsViewModel;
        private LineInfoActivationViewModel _lineInfoActivationViewModel;
        private DeviceUpgradeEligibilityViewModel _deviceUpgradeEligibilityViewModel;
        private ProtectionPlanViewModel _protectionPlanViewModel;
        private PairedDevicesSectionViewModel _pairedDevicesSectionViewModel;

        private bool _hasPairedDevices;
        private bool _hasDeviceDetailsView = false;
        private bool _hasActivationView = false;
        private bool _hasProtectionPlan = false;
        private bool _shouldNotNavigateForward = false;

        /// <summary>
        /// These services are resolved from the container when the instance is created; LoadData
        /// fetches from them and the upgrade section asks _deviceService for its options.
        /// </summary>
        private readonly IPlanService _planService = Container.DependencyContainer.Get<IPlanService>();
        private readonly ICustomerService _deviceService = Container.DependencyContainer.Get<ICustomerService>();
        private readonly IBillingService _billingService = Container.DependencyContainer.Get<IBillingService>();

        /// <summary>
        /// These are the cache refresh types this screen reacts to; CreateLineViewModel gives
        /// NicknameChange its own one-time handling.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
            {
                CacheRefreshType.NicknameChange,
                CacheRefreshType.MakeAdditionalPaymentChange,
                CacheRefreshType.PlanChange
            };

        protected BaseLineViewModel()
            : base()
        {

        }

        #region abstract
        /// <summary>
        /// LoadData awaits this after the four data properties are filled and before any section is
        /// built, so an override can read them and set IsWatchLine or ShouldNotNavigateForward in
        /// time. LoadData does not read the returned bool.
        /// </summary>
        protected abstract Task<bool> LoadAdditionalLineViewModelInfo();
        #endregion

        #region overrides

        public override bool PullToRefreshEnabled => true;


        /// <summary>
        /// LoadData passes this to both the plan and the device lookups, so it must be set before
        /// Start runs.
        /// </summary>
        protected string LineId { get; set; }
        /// <summary>
        /// This is the first device in LineSummary.Devices whose Active is true, or null when there
        /// is none.
        /// </summary>
        protected BaseDevice BaseDevice { get; private set; }
        protected AccountLineSummary LineSummary { get; private set; }
        protected ActivitySummaryDTO ActivitySummary { get; private set; }
        protected DeviceV2 Device { get; private set; }

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        public override void NavigatingAway()
        {
            if (LineViewModel != null)
                LineViewModel.ShowLatencyView = false;
        }
        #endregion

        #region properties
        public LineViewModel LineViewModel
        {
            get => _lineViewModel;
            set => SetProperty(ref _lineViewModel, value);
        }

        public DeviceDetailsViewModel DeviceDetailsViewModel
        {
            get => _deviceDetailsViewModel;
            set => SetProperty(ref _deviceDetailsViewModel, value);
        }

        public LineInfoActivationViewModel LineInfoActivationViewModel
        {
            get => _lineInfoActivationViewModel;
            set => SetProperty(ref _lineInfoActivationViewModel, value);
        }

        public DeviceUpgradeEligibilityViewModel DeviceUpgradeEligibilityViewModel
        {
            get => _deviceUpgradeEligibilityViewModel;
            set => SetProperty(ref _deviceUpgradeEligibilityViewModel, value);
        }

        public ProtectionPlanViewModel ProtectionPlanViewModel
        {
            get => _protectionPlanViewModel;
            set => SetProperty(ref _protectionPlanViewModel, value);
        }

        public PairedDevicesSectionViewModel PairedDevicesSectionViewModel
        {
            get => _pairedDevicesSectionViewModel;
            set => SetProperty(ref _pairedDevicesSectionViewModel, value);
        }


        public bool HasPairedDevices
        {
            get => _hasPairedDevices;
            set => SetProperty(ref _hasPairedDevices, value);
        }


        public bool HasDeviceDetailsView
        {
            get => _hasDeviceDetailsView;
            set => SetProperty(ref _hasDeviceDetailsView, value);
        }



        public bool HasActivationView
        {
            get => _hasActivationView;
            set => SetProperty(ref _hasActivationView, value);
        }


        public bool HasProtectionPlanSection
        {
            get => _hasProtectionPlan;
            set => SetProperty(ref _hasProtectionPlan, value);
        }

        public bool ShouldNotNavigateForward
        {
            get => _shouldNotNavigateForward;
            set => SetProperty(ref _shouldNotNavigateForward, value);
        }

        public Action OnViewProtectionPlanDetails { get; set; }

        public Action<BaseDevice> OnLearnMoreAboutDeviceUpgrade { get; set; }

        public Action<string, DeviceOSType> OnNavigateToProtectionPlanDetails { get; set; }

        /// <summary>
        /// The line, protection plan and paired device sections all receive this value, so it must
        /// be final by the time the setup steps run.
        /// </summary>
        protected virtual bool IsWatchLine { get; set; } = false;

        #endregion

        #region private methods
        private async Task LoadData()
        {
            // The order matters: every setup step reads the properties assigned above, and the
            // subclass hook runs between the fetches and the setups.
            Func<Task> getDataFunc = async () =>
            {
                LineSummary = await _planService?.GetAccountLineSummary(LineId);
                // Null devices and devices with Active null count as inactive, and a null device
                // list leaves BaseDevice null.
                BaseDevice = LineSummary?.Devices?.Where(device => device?.Active ?? false).ToList()?.FirstOrDefault();

                ActivitySummary = await _billingService.GetActivitySummary();
                Device = await _deviceService.GetDeviceByLineId(LineId);

                await LoadAdditionalLineViewModelInfo();

                SetupPairedDevicesSectionViewModel();

                // CreateLineViewModel reads LineStatus straight from the summary, so this step
                // needs a non-null LineSummary.
                CreateLineViewModel(LineSummary);

                SetupProtectionPlanViewModel();

                SetupDeviceDetailsViewModel();

                SetupDeviceUpgradeEligibilityViewModel();

                SetupLineInfoActivationViewModel();

                await HandleAppFeedback();
            };

            await HandleLoadData(getDataFunc);
        }

        private void SetupDeviceDetailsViewModel()
        {
            // The details section is shown exactly when there is an active device.
            HasDeviceDetailsView = BaseDevice != null;

            if (HasDeviceDetailsView)
                DeviceDetailsViewModel = DeviceDetailsViewModel.NewInstance(LocalDisposables, BaseDevice);
        }

        private void SetupLineInfoActivationViewModel()
        {
            // Activation needs the feature flag, a status of ActivationReady or ActivationPending,
            // and a device that is not a smartwatch. A null BaseDevice also counts as not a
            // smartwatch.
            HasActivationView = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.Activation) &&
                        BaseDevice?.PhysicalDeviceType != PhysicalDeviceType.Smartwatch &&
                        (LineSummary?.LineStatus == LineStatusType.ActivationReady ||
                        LineSummary?.LineStatus == LineStatusType.ActivationPending);

            if (HasActivationView)
            {
                // This picks the entry in ActivitySummary that matches this line by LineId. If no
                // entry matches, null is passed on.
                var lineSummary = ActivitySummary.LineSummaries.FirstOrDefault(l => l.LineId == LineSummary.LineId);

                LineInfoActivationViewModel = LineInfoActivationViewModel.NewInstance(LocalDisposables, lineSummary, Device);
                // The activation section uses the same dialer handler as this screen.
                LineInfoActivationViewModel.DialerHandler = DialerHandler;
            }
        }

        private void SetupDeviceUpgradeEligibilityViewModel()
        {
            // With a null BaseDevice these become false, false (null is not equal to zero) and
            // status 0. A device owing 0 with IsBYOD false gives isPaidInFull true.
            var isByod = BaseDevice?.IsBYOD ?? false;
            var isPaidInFull = BaseDevice?.RemainingBalance == decimal.Zero;
            var upgradeEligibilityStatus = BaseDevice?.UpgradeEligibilityStatus ?? 0;

            var upgradeOptions = _deviceService.GetDeviceUpgradeOptions(isByod, isPaidInFull, upgradeEligibilityStatus);

            // This section is built on every load, even when there is no active device.
            DeviceUpgradeEligibilityViewModel = new DeviceUpgradeEligibilityViewModel(LocalDisposables, upgradeOptions, WebHandler)
            {
                OnLearnMoreAction = OnLearnMoreNavigationSelected
            };
        }

        private void OnLearnMoreNavigationSelected()
        {
            OnLearnMoreAboutDeviceUpgrade?.Invoke(BaseDevice);
        }

        private void SetupProtectionPlanViewModel()
        {
            var isInsured = BaseDevice?.Insured ?? false;
            var isSMPPEnabled = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.SMPP);
            var withinTierRange = isSMPPEnabled && SMPPTierConstants.ValidTiers.Contains(BaseDevice?.InsurancePlanInfo?.PlanTier);

            // Worked cases with the SMPP flag on: an insured device whose tier is in ValidTiers
            // shows the section, and an insured device with any other tier hides it. An uninsured
            // device shows it, and no device hides it. With the flag off, the section is always
            // hidden.
            HasProtectionPlanSection = isInsured ? withinTierRange : BaseDevice != null && isSMPPEnabled;

            if (!HasProtectionPlanSection)
                return;

            ProtectionPlanViewModel = new ProtectionPlanViewModel(BaseDevice?.InsurancePlanInfo, isInsured, IsWatchLine)
            {
                OnViewDetails = NavigateToProtectionPlanDetails,
                WebHandler = WebHandler
            };
        }

        private void SetupPairedDevicesSectionViewModel()
        {
            var areAppleWatchFeaturesEnabled = DynamicConfigManager.GetFeatureFlag(FeatureFlagType.AppleWatches);
            // When PairedDevices is null, the lifted comparison gives false, so the section stays
            // hidden.
            HasPairedDevices = areAppleWatchFeaturesEnabled && LineSummary?.PairedDevices?.Count > 0;

            if (HasPairedDevices)
                PairedDevicesSectionViewModel = new PairedDevicesSectionViewModel(LineSummary?.PairedDevices, ShouldNotNavigateForward, IsWatchLine);
        }

        private void NavigateToProtectionPlanDetails()
        {
            // Without a device or tier, this passes a null tier and DeviceOSType.NotSetYet.
            OnNavigateToProtectionPlanDetails?.Invoke(BaseDevice?.InsurancePlanInfo?.PlanTier, BaseDevice?.DeviceOS ?? DeviceOSType.NotSetYet);
        }

        private void CreateLineViewModel(AccountLineSummary accountLineSummary)
        {
            var useLoadingAnimationPreLoadedData = false;

            // The nickname-change flag is used once: this build uses the preloaded-data loading
            // animation, and resetting RecentCacheRefreshType to None keeps later loads from doing
            // the same.
            if (RecentCacheRefreshType == CacheRefreshType.NicknameChange)
            {
                useLoadingAnimationPreLoadedData = true;
                RecentCacheRefreshType = CacheRefreshType.None;
            }

            LineViewModel = LineViewModel.NewInstance(LocalDisposables, accountLineSummary, useLoadingAnimationPreLoadedData, accountLineSummary.LineStatus, IsWatchLine);
        }

        public override void TrackScreenInitialization()
        {
            // The initialization event is marked NoRender. The device type is "Brand Model" in
            // capitalized words, and it reduces to a single space when there is no device.
            var values = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
                { AnalyticsConstants.Variables.EarlyUpgrade.PageViewAdditionalInfo, LineSummary?.CurrentPlanName },
                { AnalyticsConstantsFile.AnalyticsVariables.Common.ViewDeviceType, $"{BaseDevice?.Brand?.ToCapitalizeWords()} {BaseDevice?.Model?.ToCapitalizeWords()}" },
                { AnalyticsConstantsFile.AnalyticsVariables.Common.ViewDeviceStatus, DetermineValuesForPageView() }
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

            // When the screen shows only preloaded data, no further load will report a render, so
            // the rendered event is sent right away.
            if (HasOnlyPreloadedData)
                TrackScreenRendered();
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var renderStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;

            // A caller-supplied dictionary is filled in place instead of being copied.
            if (values == null)
                values = new Dictionary<string, object>();

            // Add throws when the key already exists, so a caller's dictionary must not already
            // hold any of these four keys.
            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderStatus);
            values.Add(AnalyticsConstants.Variables.EarlyUpgrade.PageViewAdditionalInfo, LineSummary?.CurrentPlanName);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ViewDeviceType, $"{BaseDevice?.Brand?.ToCapitalizeWords()} {BaseDevice?.Model?.ToCapitalizeWords()}");
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.ViewDeviceStatus, DetermineValuesForPageView());

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// BYOD is checked before the balance. For example, a BYOD device owing 0 reports IsByod, a
        /// non-BYOD device owing 0 reports PaidInFull, and anything else, including no device at
        /// all, reports EIP.
        /// </summary>
        private string DetermineValuesForPageView()
        {
            if (BaseDevice?.IsBYOD ?? false)
                return AnalyticsConstants.Values.DevicePaymentPlanTypes.IsByod;

            if (BaseDevice?.RemainingBalance == decimal.Zero)
                return AnalyticsConstants.Values.DevicePaymentPlanTypes.PaidInFull;

            return AnalyticsConstants.Values.DevicePaymentPlanTypes.EIP;
        }
        #endregion
    }
}
