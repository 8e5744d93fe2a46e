/*
 * Loads and shows the devices waiting for activation, one section view model per device, and
 * reports analytics about them. NewInstance stores a delivery flag and an order number, and Start
 * then passes them to the device query. Loading runs inside HandleLoadData. When a feature flag is
 * on, it fetches an activity summary first and marks the screen NDEL if any line has a prospect
 * device. It then fetches the devices, requests activation details in parallel for port-number
 * devices, and builds the sections. An empty device list fires OnScreenDismiss instead of
 * OnDataLoaded.
 */
using System;
using System.Threading.Tasks;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Container;
using System.Linq;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ActivationDashboardViewModel : ScreenViewModel
    {
        /// <summary>
        /// Each service is resolved from the container when the instance's fields initialize.
        /// </summary>
        readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();
        readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        readonly IPlanService _planService = DependencyContainer.Get<IPlanService>();

        /// <summary>
        /// This field and _orderNumber are set only by NewInstance, so an instance built another
        /// way queries devices with false and null.
        /// </summary>
        bool _hasManualDeliveryConfirmed;
        string _orderNumber;
        List<DeviceV2> _devices;
        ActivitySummaryDTO _activitySummary;
        /// <summary>
        /// The code sets this field to true and never back to false, so it stays true for the life
        /// of the instance.
        /// </summary>
        bool _isNDEL;
        /// <summary>
        /// This field and _acccountLineSummary are scratch values that the setup loop overwrites
        /// for each device. The account line summary is reassigned only when _isNDEL is true;
        /// otherwise it stays null or keeps its last value.
        /// </summary>
        ActivationDetailsDTO _activationDetails;
        AccountLineSummary _acccountLineSummary;
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType> { CacheRefreshType.ActivationDashboardChange, CacheRefreshType.LineActivationStatusChange };

        public ActivationDashboardViewModel()
        {
            ScreenTitle = LocalizedStrings.ActivationDashboard_ReadyToActivate;
        }

        public static ActivationDashboardViewModel NewInstance(bool hasManualDeliveryConfirmed, string orderNumber)
        {
            ActivationDashboardViewModel activationDashboardViewModel = DependencyContainer.Get<ActivationDashboardViewModel>();
            activationDashboardViewModel._hasManualDeliveryConfirmed = hasManualDeliveryConfirmed;
            activationDashboardViewModel._orderNumber = orderNumber;
            return activationDashboardViewModel;
        }

        public override async Task Start()
        {
            await base.Start();
            await GetAllEligibileDevicesForActivation();
        }

        private async Task GetAllEligibileDevicesForActivation()
        {
            Func<Task> loadDataFunc = async () =>
            {
                // With the flag off, the summary is not fetched, so _isNDEL stays false and every
                // per-line summary lookup later yields null.
                if (DynamicConfigManager.GetFeatureFlag(FeatureFlagType.ActivationNDEL))
                {

                    _activitySummary = await _billingService.GetActivitySummary();
                }

                // For example, three line summaries of which one has a ProspectDevice give a count
                // of 1, so the screen is treated as NDEL.
                if (_activitySummary != null && _activitySummary?.LineSummaries.Where(l => l.ProspectDevice != null).ToList().Count > 0)
                {
                    _isNDEL = true;
                }

                _devices = await _customerService.GetDevicesForActivation(_hasManualDeliveryConfirmed, _orderNumber, _isNDEL);
                var activationDetailsList = new List<ActivationDashboardDeviceDetailsModel>();

                // Each call starts a request without awaiting it, so the detail lookups for all
                // port-number devices run concurrently, one entry per device.
                foreach (var lineId in _devices.Where(d => d.ActivationType == ActivationType.PortNumber).Select(device => device.LineId).ToList())
                {
                    activationDetailsList.Add(new ActivationDashboardDeviceDetailsModel
                    {
                        LineId = lineId,
                        DeviceActivationDetailsTask = _activationService.GetActivationDetailsByLineID(lineId)
                    });
                }

                // Awaiting every task here means the later reads of .Result do not block. If any
                // lookup faults, WhenAll throws before any sections are built.
                await Task.WhenAll(activationDetailsList.Select(details => details.DeviceActivationDetailsTask));
                // A count of zero dismisses the screen rather than showing an empty dashboard.
                if (_devices.Count > 0)
                {
                    ActivationDashboardSectionViewModels = await SetupListOfEligibleDevicesForActivationAsync(_devices, activationDetailsList, _activitySummary);
                    OnDataLoaded?.Invoke();
                }
                else
                {
                    OnScreenDismiss?.Invoke();
                }
            };

            await HandleLoadData(loadDataFunc, null, true);
        }

        public List<ActivationDashboardSectionViewModel> ActivationDashboardSectionViewModels { get; set; }
        public Action OnDataLoaded { get; set; }
        public Action OnScreenDismiss { get; set; }
        public override bool PullToRefreshEnabled => true;

        protected override string InitializedAnalyticsId
        {
            get
            {
                return AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationDashboard.ActivationDashboardPageView;
            }
        }

        async Task<List<ActivationDashboardSectionViewModel>> SetupListOfEligibleDevicesForActivationAsync(List<DeviceV2> devices, List<ActivationDashboardDeviceDetailsModel> activationDetailsList, ActivitySummaryDTO activitySummary)
        {
            // A null list returns a fresh empty list without touching
            // ActivationDashboardSectionViewModels.
            if (devices == null)
            {
                return new List<ActivationDashboardSectionViewModel>();
            }

            // The property is replaced and filled in place, and the same list is returned and
            // assigned to it again by the caller.
            ActivationDashboardSectionViewModels = new List<ActivationDashboardSectionViewModel>();
            foreach (var device in devices)
            {
                if (device.ActivationType == ActivationType.PortNumber)
                {
                    // Every port-number device got an entry from the same device list, so a match
                    // exists. If two devices share a LineId, both read the first entry's task.
                    var details = activationDetailsList
                        .Where(details => details.LineId == device.LineId)
                        .FirstOrDefault();

                    _activationDetails = details.DeviceActivationDetailsTask.Result;
                }
                else
                {
                    _activationDetails = null;
                }

                if (_isNDEL)
                {
                    // Unlike the details lookups, these summaries are awaited one device at a
                    // time.
                    _acccountLineSummary = await _planService.GetAccountLineSummary(device.LineId);

                }
                // This yields null when no summary was fetched or no line matches the device's
                // LineId.
                var lineSummary = activitySummary?.LineSummaries?.FirstOrDefault(lineSummary => lineSummary.LineId == device.LineId);
                var activationDashboardViewModel = new ActivationDashboardSectionViewModel(device, _activationDetails, DialerHandler, ActionSheetHandler, AlertHandler, WebHandler, ProgressHUDHandler, lineSummary, _acccountLineSummary)
                {
                    OnTriggerCacheRefresh = OnTriggerCacheRefresh
                };

                ActivationDashboardSectionViewModels.Add(activationDashboardViewModel);
            }

            return ActivationDashboardSectionViewModels;
        }

        /// <summary>
        /// Each section gets this callback, so a section can raise a line activation status
        /// refresh.
        /// </summary>
        void OnTriggerCacheRefresh()
        {
            TriggerCacheRefresh(CacheRefreshType.LineActivationStatusChange);
        }

        // Overriding the virtual methods so we can add our own values, as this screen is a special case.
        public override void TrackScreenInitialization()
        {
            // Initialization is recorded as not rendered, and the rendered status is sent
            // separately by TrackScreenRendered.
            var values = new Dictionary<string, object>
            {
                { AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
                { AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, DetermineValuesForPageView() }
            };

            AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, values);

            // During onboarding since the screen data already exists let us immediately track screen rendered
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;
            // Dictionary.Add throws if a caller's dictionary already holds either of these keys.
            values ??= new Dictionary<string, object>();

            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, DetermineValuesForPageView());

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        /// <summary>
        /// For example, two port devices and one new-number device start the text as "Port Devices:
        /// 2, New Number Devices: 1". Before loading, a null collection makes its count interpolate
        /// as empty text.
        /// </summary>
        string DetermineValuesForPageView() =>
            $"Port Devices: {_devices?.Where(d => d.ActivationType == ActivationType.PortNumber).Count()}, " +
            $"New Number Devices: {_devices?.Where(d => d.ActivationType == ActivationType.NewNumber).Count()}, " +
            $"NDEL Devices: {_activitySummary?.LineSummaries?.Where(l => l.ProspectDevice != null).Count()}, " +
            $"Error Devices: {_devices?.Where(d => d.ActivationStatus == ActivationStatusType.Error).Count()}, " +
            $"Porting Pending Devices: {_devices?.Where(d => d.ActivationStatus == ActivationStatusType.PortingPending).Count()}, " +
            $"BYOD Devices: {_devices?.Where(d => d.IsBYOD).Count()}";
    }
}
