/*
 * Backs a watch line's detail screen, loaded through the BaseLineViewModel pipeline with
 * IsWatchLine set to true. The extra load step derives upgrade eligibility from the base device's
 * remaining balance and BYOD flag. The two tracking overrides report the device's payment type,
 * brand, model or physical type, and plan details.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens

{
    public class WatchLineInfoViewModel : BaseLineViewModel
    {
        private bool _hasdeviceUpgradeEligibility;

        public static WatchLineInfoViewModel NewInstance(
            string lineId,
            bool shouldNotNavigateForward)
        {
            var viewModel = DependencyContainer.Get<WatchLineInfoViewModel>();
            viewModel.LineId = lineId;
            viewModel.ShouldNotNavigateForward = shouldNotNavigateForward;
            return viewModel;
        }

        public WatchLineInfoViewModel()
        {
            ScreenTitle = LocalizedStrings.AccountLine_WatchInfo;
        }

        protected override bool IsWatchLine => true;

        protected override string InitializedAnalyticsId => AnalyticsEvents.Watches.WatchPageView;

        protected override Task<bool> LoadAdditionalLineViewModelInfo()
        {
            HasDeviceUpgradeEligibility = DetermineWatchUpgradeEligibilty();
            return Task.FromResult(true);
        }

        public bool HasDeviceUpgradeEligibility { get => _hasdeviceUpgradeEligibility; set => SetProperty(ref _hasdeviceUpgradeEligibility, value); }

        /// <summary>
        /// A zero balance is eligible. A non-zero balance is eligible only when the device is BYOD.
        /// With no device, the lifted comparison null != 0 is true and IsBYOD falls back to false.
        /// Examples: balance 0 gives true; balance 120 and BYOD gives true; balance 120 and not
        /// BYOD gives false.
        /// </summary>
        private bool DetermineWatchUpgradeEligibilty()
        {
            if (BaseDevice?.RemainingBalance != 0 || BaseDevice is null)
            {
                return BaseDevice?.IsBYOD ?? false;
            }
            return true;
        }

        public override void TrackScreenInitialization()
        {
            var values = new Dictionary<string, object>()
            {
                {Variables.RenderingStatus, Values.RenderingStatus.NoRender},
                {Variables.Watches.PageViewAdditionalInfo, LineSummary?.CurrentPlanName },
                { AnalyticsVariables.Common.ViewDeviceType,  BaseDevice?.Brand + " " + BaseDevice?.Model},
                { AnalyticsVariables.Common.ViewDeviceStatus, DetermineValuesForPageView() }
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        /// <summary>
        /// Dictionary.Add throws if a caller-supplied dictionary already holds any of the four
        /// keys.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var viewType = $"{BaseDevice?.Brand} {BaseDevice?.PhysicalDeviceType}";
            var renderStatus = hasError ? Values.RenderingStatus.Error : Values.RenderingStatus.Complete;
            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            values.Add(Variables.RenderingStatus, renderStatus);
            values.Add(AnalyticsVariables.Common.ViewDeviceStatus, DetermineValuesForPageView());
            values.Add(AnalyticsVariables.Common.ViewDeviceType, viewType);
            values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo, BaseDevice?.InsurancePlanInfo?.Name);

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// BYOD is checked first, so a BYOD device with a balance still reports IsByod. With no
        /// device, null == 0m is false, so the result is EIP.
        /// </summary>
        private string DetermineValuesForPageView()
        {
            if (BaseDevice?.IsBYOD ?? false)
                return Values.DevicePaymentPlanTypes.IsByod;
            if (BaseDevice?.RemainingBalance == default(decimal))
                return Values.DevicePaymentPlanTypes.PaidInFull;
            return Values.DevicePaymentPlanTypes.EIP;
        }
    }
}
