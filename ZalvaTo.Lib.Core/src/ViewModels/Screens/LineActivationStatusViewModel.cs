/*
 * Shows the progress of a line activation as one of four child screens and keeps it current by
 * polling. NewInstance fills the private fields, and Start then loads the device by line id, plus
 * the account line summary when a prospect IMEI was given (the _isNDEL path). It resolves the
 * current status, builds the child view models and lets DisplayNewScreen set one visibility flag.
 * While the status is still pending (or the prospect device is Started), PollingTask refetches
 * every four seconds, then redraws and sends analytics. InitializedAnalyticsId, DisplayNewScreen
 * and the polling loop all read the same status fields, and polling rewrites them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    /// <summary>
    /// Screen view model that is also shown as a modal. Create it through NewInstance, because
    /// Start reads _device and the other fields that NewInstance sets.
    /// </summary>
    public class LineActivationStatusViewModel : ScreenViewModel, IModalViewModel
    {
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;
        private bool _isLandline;
        private bool _isNDEL;
        /// <summary>
        /// Pause in milliseconds between polling requests.
        /// </summary>
        private const int _fourSecondDelay = 4000;
        private const string TAG = nameof(LineActivationStatusViewModel);
        private string _newDeviceIMEI;
        /// <summary>
        /// Stays at 0 until LoadData assigns it. InitializedAnalyticsId treats 0 as "not loaded
        /// yet" and falls back to the device's own status.
        /// </summary>
        private ActivationStatusType _currentLineActivationStatusType;
        private LineActivationStatusDTO _lineActivationStatus;
        private DeviceV2 _currentDeviceDetails;
        private AccountLineSummary _accountLineSummary;
        private const string Landline = nameof(Landline);
        private const string Mobile = nameof(Mobile);

        /// <summary>
        /// Statuses that keep the polling loop running on the path without a prospect IMEI. Any
        /// other status ends polling and triggers the final redraw.
        /// </summary>
        private readonly List<ActivationStatusType> _continuePollingActivationStatusTypes;
        /// <summary>
        /// Public flag that stops polling. It is checked only after each delay and once after the
        /// loop, so a request already in flight still finishes and updates the shared fields, but
        /// nothing is redrawn or tracked afterwards.
        /// </summary>
        public bool ShouldCancelPolling;

        private bool _lineActivationInProgress;
        private bool _lineActivationHasError;
        private bool _lineActivationHasCompleted;
        private bool _landLineActivationInProgress;

        private InProgressLineActivationViewModel _inProgressLineActivationViewModel;
        private ErrorLineActivationViewModel _errorLineActivationViewModel;
        private CompletedLineActivationViewModel _completedLineActivationViewModel;
        private TransferInProgressLandlineActivationViewModel _transferInProgressLandlineActivationViewModel;

        /// <summary>
        /// Each service is resolved from the container when the instance is constructed. The
        /// container also creates the instance itself in NewInstance.
        /// </summary>
        readonly IActivationService _activationService =
            DependencyContainer.Get<IActivationService>();

        readonly IPlanService _planService =
            DependencyContainer.Get<IPlanService>();

        readonly ICacheManager _cacheManager =
            DependencyContainer.Get<ICacheManager>();

        readonly ICustomerService _customerService =
            DependencyContainer.Get<ICustomerService>();

        readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider =
            DependencyContainer.Get<IPhoneNumberFormatProvider>();

        public LineActivationStatusViewModel()
        {
            _continuePollingActivationStatusTypes = new List<ActivationStatusType>
            {
                ActivationStatusType.Pending,
                ActivationStatusType.PortingPending
            };
        }

        /// <summary>
        /// Resolves a fresh instance and fills its fields. Any non-null prospectDeviceIMEI, even an
        /// empty string, switches on the _isNDEL path. The initial title is the transfer title only
        /// for a PortNumber device with no prospect IMEI. For example, a null device gives the
        /// in-progress title, because null never equals PortNumber.
        /// </summary>
        public static LineActivationStatusViewModel NewInstance(DeviceV2 device,
            ActivationDetailsDTO activationDetails, bool isLandline = false, string prospectDeviceIMEI = null)
        {
            var instance = DependencyContainer.Get<LineActivationStatusViewModel>();

            instance._device = device;
            instance._activationDetails = activationDetails;
            instance._isLandline = isLandline;
            instance._newDeviceIMEI = prospectDeviceIMEI;
            instance._isNDEL = prospectDeviceIMEI != null;

            instance.ScreenTitle = device?.ActivationType == ActivationType.PortNumber && prospectDeviceIMEI == null ?
                LocalizedStrings.Activation_TransferInProgressLandline_ScreenTitle :
                LocalizedStrings.Activation_InProgress_ScreenTitle;

            return instance;
        }

        /// <summary>
        /// Recomputed on every read from the current fields, so the id changes as LoadData and
        /// PollingTask update state. Callers compare it several times in a row and get the same
        /// answer only while no poll lands in between.
        /// </summary>
        protected override string InitializedAnalyticsId
        {
            get
            {
                if (!_isNDEL)
                {
                    // Before loading, the status is 0, so the original device's status is used,
                    // and 0 if that is null too. Unmatched values, such as the two Ndel pending
                    // values set in LoadData, fall to the in-progress page view. _device must be
                    // non-null when the status is still 0.
                    switch (_currentLineActivationStatusType == 0 ? _device.ActivationStatus ?? 0 : _currentLineActivationStatusType)
                    {
                        case ActivationStatusType.Pending:
                        case ActivationStatusType.PortingPending:
                            return AnalyticsEvents.Activation.ActivationTransferInProgressPageView;
                        case ActivationStatusType.Completed:
                            return AnalyticsEvents.Activation.ActivationCompletePageView;
                        case ActivationStatusType.Error:
                            return GetErrorAnalyticsId(_device, _lineActivationStatus);
                        default:
                            return AnalyticsEvents.Activation.InProgressScreenPageView;
                    }
                }

                // The new device counts as activated only when a listed device has exactly the
                // prospect IMEI and is active.
                var hasNewDeviceActivated = _accountLineSummary?.Devices?.FirstOrDefault(device =>
                    device.IMEI == _newDeviceIMEI && device.Active) is not null;

                // On the prospect path, a summary that has not loaded yet, or a prospect device
                // still Started, both report the in-progress page view.
                if (_accountLineSummary == null
                    || _accountLineSummary.ProspectDevice?.ActivationStatus ==
                    NdelProspectDeviceActivationStatus.Started)
                {
                    return AnalyticsEvents.Activation.InProgressScreenPageView;
                }

                // Complete needs both conditions: the prospect device is gone from the summary and
                // the new IMEI is active. Anything else, including a prospect device in another
                // state, falls through to unable-to-activate.
                if (_accountLineSummary?.ProspectDevice == null && hasNewDeviceActivated)
                {
                    return AnalyticsEvents.Activation.ActivationCompletePageView;
                }

                return AnalyticsEvents.Activation.UnableToActivateScreenPageView;
            }
        }

        /// <summary>
        /// Picks a transfer-specific error id only for a PortNumber device with a status record
        /// whose CallToActivate is false. PortingErrorCodeUtil then separates the 6P porting error
        /// from other transfer errors. A null status record or a call-to-activate error gives the
        /// generic unable-to-activate id.
        /// </summary>
        private static string GetErrorAnalyticsId(DeviceV2 device, LineActivationStatusDTO lineActivationStatus)
        {
            if (device is {ActivationType: ActivationType.PortNumber} && lineActivationStatus is not null && !lineActivationStatus.CallToActivate)
            {
                if (PortingErrorCodeUtil.DeviceHas6PPortingError(lineActivationStatus))
                    return AnalyticsEvents.Activation.VerizonUnableToTransferScreenPageView;

                return AnalyticsEvents.Activation.UnableToTransferScreenPageView;
            }

            return AnalyticsEvents.Activation.UnableToActivateScreenPageView;
        }

        public override Task Start()
        {
            return LoadData();
        }

        /// <summary>
        /// Runs the load inside HandleLoadData, then decides outside it whether to start polling.
        /// The polling decision reads the fields the load body wrote, so it must come after the
        /// await.
        /// </summary>
        private async Task LoadData()
        {
            await HandleLoadData(async () =>
            {
                // The device lookup and the optional summary lookup run concurrently. They write
                // different fields, and both finish before any field is read, thanks to WhenAll.
                var loadTasks = new List<Task>
                {
                    Task.Run(async () =>
                    {
                        _currentDeviceDetails = await _customerService?.GetDeviceByLineId(_device.LineId);
                    })
                };

                if (_isNDEL)
                {
                    loadTasks.Add(Task.Run(async () =>
                    {
                        _accountLineSummary = await _planService?.GetAccountLineSummary(_device.LineId);
                    }));
                }

                await Task.WhenAll(loadTasks);

                // A missing status is filled in from the activation type: NewNumber gives
                // NdelPendingParent, anything else NdelPendingChild. Neither value is in the
                // polling list or in the DisplayNewScreen switch, so without a prospect IMEI no
                // flag is set and no polling starts.
                if (!_currentDeviceDetails.ActivationStatus.HasValue)
                {
                    _currentDeviceDetails.ActivationStatus = _currentDeviceDetails.ActivationType ==
                                                             ActivationType.NewNumber
                        ? ActivationStatusType.NdelPendingParent
                        : ActivationStatusType.NdelPendingChild;
                }

                // Only an Error status fetches the detailed status record at load time, after
                // signalling the cache refresh. For pending statuses _lineActivationStatus stays
                // null until the first poll.
                if (_currentDeviceDetails.ActivationStatus == ActivationStatusType.Error)
                {
                    _cacheManager?.OnCacheRefresh(CacheRefreshType.LineActivationStatusChange);
                    _lineActivationStatus = await _activationService?.GetLineActivationStatus(_currentDeviceDetails.LineId);
                    _currentLineActivationStatusType = _lineActivationStatus.ActivationStatusType.Value;
                }
                else
                {
                    _currentLineActivationStatusType = _currentDeviceDetails.ActivationStatus.Value;
                }

                // On the prospect path, the loaded device details are replaced by a device built
                // from the summary. Polling later uses this LineId, and DetermineDeviceImage must
                // run after the summary has loaded.
                if (_isNDEL)
                {
                    _currentDeviceDetails = new DeviceV2
                    {
                        LineId = _accountLineSummary?.LineId,
                        LineName = _accountLineSummary?.LineName,
                        IMEI = _accountLineSummary?.ProspectDevice?.IMEI,
                        ImageUrl = DetermineDeviceImage(),
                        LineNumber = _accountLineSummary?.LineNumber,
                        Brand = _accountLineSummary?.ProspectDevice?.DeviceDescription
                    };
                }

                // All four child view models are built from the final _currentDeviceDetails before
                // DisplayNewScreen runs, because DisplayErrorScreen calls into
                // ErrorLineActivationViewModel. OnOkButtonPressed is read here, so it must be set
                // before Start.
                InProgressLineActivationViewModel =
                    new InProgressLineActivationViewModel(OnOkButtonPressed, _currentDeviceDetails, _activationDetails);

                ErrorLineActivationViewModel =
                    new ErrorLineActivationViewModel(_currentDeviceDetails, _activationDetails, DialerHandler, WebHandler);

                CompletedLineActivationViewModel =
                    new CompletedLineActivationViewModel(_currentDeviceDetails, _activationDetails, _customerService, _phoneNumberFormatProvider);

                TransferInProgressLandlineActivationViewModel =
                    new TransferInProgressLandlineActivationViewModel(_currentDeviceDetails, _activationDetails);

                DisplayNewScreen(_currentLineActivationStatusType, _isNDEL);
            }, null, true);

            // Prospect path: poll while the prospect device is Started. Otherwise, poll while the
            // status is Pending or PortingPending. For example, Completed shows the completed
            // screen and never polls.
            var poll = _isNDEL
                ? _accountLineSummary?.ProspectDevice?.ActivationStatus ==
                  NdelProspectDeviceActivationStatus.Started
                : _continuePollingActivationStatusTypes.Contains(_currentLineActivationStatusType);

            // Fire-and-forget, so Start finishes as soon as the first screen is shown while
            // polling continues in the background.
            if (poll)
                _ = PollingTask();
        }

        /// <summary>
        /// Sends the page-view event with the rendering status NoRender. The extra keys depend on
        /// which id InitializedAnalyticsId returns. The MDN value depends only on whether the
        /// original device has a non-blank line number. Any exception is logged and swallowed.
        /// </summary>
        public override void TrackScreenInitialization()
        {
            try
            {
                var activationType = !string.IsNullOrWhiteSpace(_device?.LineNumber)
                    ? AnalyticsValues.Activation.ActivatedWithMDN
                    : AnalyticsValues.Activation.ActivatedWithoutMDN;

                var dictionaryValues = new Dictionary<string, object>
                {
                    {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender},
                };

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.ActivationTransferInProgressPageView)
                {
                    dictionaryValues.Add(AnalyticsVariables.Common.CurrentPageTitle,
                        _isLandline ? Landline : Mobile);

                    // A null _activationDetails interpolates as an empty text after "Activation
                    // Type: ".
                    dictionaryValues.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {_activationDetails?.Type.ToString()}");
                }

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.ActivationCompletePageView)
                {
                    dictionaryValues.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {_activationDetails?.Type.ToString()}");
                }

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.VerizonUnableToTransferScreenPageView ||
                    InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToActivateScreenPageView ||
                    InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToTransferScreenPageView)
                {
                    dictionaryValues.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {_activationDetails?.Type.ToString()}");
                }

                AnalyticsManager?.TrackScreenInitialization(InitializedAnalyticsId, dictionaryValues);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "TAG Track ScreenInitialization Failed: ", ex);
            }
        }

        /// <summary>
        /// Same keys as TrackScreenInitialization, but the rendering status is Error or Complete,
        /// and the prospect path reports the literal "NDEL Device" instead of the activation type.
        /// The caller's dictionary is modified in place. If it already holds one of these keys, Add
        /// throws, the catch logs the exception and no event is tracked.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            try
            {
                var activationType = !string.IsNullOrWhiteSpace(_device?.LineNumber)
                    ? AnalyticsValues.Activation.ActivatedWithMDN
                    : AnalyticsValues.Activation.ActivatedWithoutMDN;

                var renderingStatus = hasError ? AnalyticsConstants.Values.RenderingStatus.Error :
                    AnalyticsConstants.Values.RenderingStatus.Complete;

                values = values ?? new Dictionary<string, object>();
                values.Add(AnalyticsConstants.Variables.RenderingStatus, renderingStatus);

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.ActivationCompletePageView)
                {
                    values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {(!_isNDEL ? _activationDetails?.Type.ToString() : "NDEL Device")}");
                }

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.ActivationTransferInProgressPageView)

                {
                    values.Add(AnalyticsVariables.Common.CurrentPageTitle,
                        _isLandline ? Landline : Mobile);

                    values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {(!_isNDEL ? _activationDetails?.Type.ToString() : "NDEL Device")}");
                }

                if (InitializedAnalyticsId == AnalyticsEvents.Activation.VerizonUnableToTransferScreenPageView ||
                    InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToActivateScreenPageView ||
                    InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToTransferScreenPageView)
                {

                    values.Add(AnalyticsVariables.Common.PageViewAdditionalInfo,
                        $"{activationType} Activation Type: {(!_isNDEL ? _activationDetails?.Type.ToString() : "NDEL Device")}");
                }

                AnalyticsManager?.Track(InitializedAnalyticsId, values);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "TAG TrackScreenRendered Failed: ", ex);
            }
        }

        #region Screen Display and Status Checks

        /// <summary>
        /// Captured by InProgressLineActivationViewModel when LoadData builds it. Assigning it
        /// after loading does not reach the child.
        /// </summary>
        public Action OnOkButtonPressed { get; set; }

        /// <summary>
        /// Visibility flags for the four child screens. DisplayNewScreen clears all four and then
        /// sets at most one.
        /// </summary>
        public bool LineActivationInProgress
        {
            get => _lineActivationInProgress;
            set => SetProperty(ref _lineActivationInProgress, value);
        }

        public bool LineActivationHasError
        {
            get => _lineActivationHasError;
            set => SetProperty(ref _lineActivationHasError, value);
        }

        public bool LineActivationHasCompleted
        {
            get => _lineActivationHasCompleted;
            set => SetProperty(ref _lineActivationHasCompleted, value);
        }

        public bool LandlineActivationInProgress
        {
            get => _landLineActivationInProgress;
            set => SetProperty(ref _landLineActivationInProgress, value);
        }

        public InProgressLineActivationViewModel InProgressLineActivationViewModel
        {
            get => _inProgressLineActivationViewModel;
            set => SetProperty(ref _inProgressLineActivationViewModel, value);
        }

        public ErrorLineActivationViewModel ErrorLineActivationViewModel
        {
            get => _errorLineActivationViewModel;
            set => SetProperty(ref _errorLineActivationViewModel, value);
        }

        public CompletedLineActivationViewModel CompletedLineActivationViewModel
        {
            get => _completedLineActivationViewModel;
            set => SetProperty(ref _completedLineActivationViewModel, value);
        }

        public TransferInProgressLandlineActivationViewModel TransferInProgressLandlineActivationViewModel
        {
            get => _transferInProgressLandlineActivationViewModel;
            set => SetProperty(ref _transferInProgressLandlineActivationViewModel, value);
        }

        /// <summary>
        /// On the prospect path, the activationStatusType argument is ignored. Completed is checked
        /// first, then Started, and everything else shows the error screen. On the other path, only
        /// Pending, PortingPending, Error and Completed set a flag, and any other status leaves the
        /// screen blank.
        /// </summary>
        private void DisplayNewScreen(ActivationStatusType? activationStatusType, bool isNDEL)
        {
            LineActivationInProgress = false;
            LineActivationHasError = false;
            LineActivationHasCompleted = false;
            LandlineActivationInProgress = false;

            if (isNDEL)
            {
                var hasNewDeviceActivated = _accountLineSummary?.Devices?.FirstOrDefault(device =>
                    device.IMEI == _newDeviceIMEI && device.Active) is not null;

                if (_accountLineSummary?.ProspectDevice == null && hasNewDeviceActivated)
                {
                    DisplayCompletedScreen();
                    return;
                }

                if (_accountLineSummary?.ProspectDevice?.ActivationStatus ==
                    NdelProspectDeviceActivationStatus.Started)
                {
                    DisplayInProgressScreen();
                    return;
                }

                DisplayErrorScreen();
                return;
            }

            switch (activationStatusType)
            {
                case ActivationStatusType.Pending:
                case ActivationStatusType.PortingPending:
                    DisplayInProgressScreen();
                    break;
                case ActivationStatusType.Error:
                    DisplayErrorScreen();
                    break;
                case ActivationStatusType.Completed:
                    DisplayCompletedScreen();
                    break;
            }
        }

        /// <summary>
        /// A landline uses its own flag and always gets the transfer title, whatever its activation
        /// type. Other lines get the transfer title only when they are PortNumber and not on the
        /// prospect path.
        /// </summary>
        private void DisplayInProgressScreen()
        {
            if (_isLandline)
            {
                LandlineActivationInProgress = true;
                ScreenTitle = LocalizedStrings.Activation_TransferInProgressLandline_ScreenTitle;
                return;
            }

            LineActivationInProgress = true;

            ScreenTitle = _currentDeviceDetails?.ActivationType == ActivationType.PortNumber && !_isNDEL
                ? LocalizedStrings.Activation_TransferInProgressLandline_ScreenTitle
                : LocalizedStrings.Activation_InProgress_ScreenTitle;
        }

        /// <summary>
        /// The error child is refreshed with the latest status record, which is null if it was
        /// never fetched. CallToActivate true gives the unable-to-activate title; false or a null
        /// record gives the unable-to-transfer title.
        /// </summary>
        private void DisplayErrorScreen()
        {
            ErrorLineActivationViewModel.UpdateViewModelWithNewStatus(_lineActivationStatus);
            ScreenTitle = _lineActivationStatus?.CallToActivate == true ? LocalizedStrings.ActivationDashboard_UnableToActive : LocalizedStrings.AccountLine_UnableToTransfer;
            LineActivationHasError = true;
        }

        private void DisplayCompletedScreen()
        {
            LineActivationHasCompleted = true;
            ScreenTitle = LocalizedStrings.Activation_Complete_ScreenTitle;
        }

        /// <summary>
        /// Runs one of two loops, one per path, until the watched status leaves its polling set. It
        /// then redraws behind the progress HUD and re-sends analytics.
        /// </summary>
        private async Task PollingTask()
        {
            if (_isNDEL)
            {
                // The condition is checked before each wait. For example, Started waits 4 s,
                // refreshes the cache and fetches. If the new summary has no prospect device or is
                // null, the condition fails and the loop exits.
                while (_accountLineSummary?.ProspectDevice?.ActivationStatus ==
                    NdelProspectDeviceActivationStatus.Started)
                {
                    await Task.Delay(_fourSecondDelay);

                    if (ShouldCancelPolling)
                        return;

                    _cacheManager?.OnCacheRefresh(CacheRefreshType.AccountLineSummary);
                    // Uses the LineId of the device built from the summary in LoadData, not the
                    // original _device.
                    var accountLineSummary = await _planService?.GetAccountLineSummary(_currentDeviceDetails.LineId);
                    _accountLineSummary = accountLineSummary;
                }
            }
            else
            {
                while (_continuePollingActivationStatusTypes.Contains(_currentLineActivationStatusType))
                {
                    await Task.Delay(_fourSecondDelay);

                    if (ShouldCancelPolling)
                        return;

                    _cacheManager?.OnCacheRefresh(CacheRefreshType.LineActivationStatusChange);
                    var lineActivationStatus =
                        await _activationService?.GetLineActivationStatus(_currentDeviceDetails.LineId);
                    // Keeping the fetched record lets DisplayErrorScreen and GetErrorAnalyticsId
                    // see the final error details.
                    _lineActivationStatus = lineActivationStatus;

                    _currentLineActivationStatusType = _lineActivationStatus.ActivationStatusType.Value;
                }
            }

            // Catches a cancellation that arrived during the last request, so no redraw or event
            // follows it.
            if (ShouldCancelPolling)
                return;

            ProgressHUDHandler?.ShowProgressHUD();
            DisplayNewScreen(_currentLineActivationStatusType, _isNDEL);
            ProgressHUDHandler?.DismissProgressHUD();

            // Sends the page-view event again for the new state. The rendered event follows only
            // for the complete and error ids, so an in-progress id gets no rendered event here.
            TrackScreenInitialization();
            if (InitializedAnalyticsId == AnalyticsEvents.Activation.ActivationCompletePageView ||
                InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToActivateScreenPageView ||
                InitializedAnalyticsId == AnalyticsEvents.Activation.UnableToTransferScreenPageView ||
                InitializedAnalyticsId == AnalyticsEvents.Activation.VerizonUnableToTransferScreenPageView)
            {
                TrackScreenRendered();
            }
        }

        #endregion Screen Display and Status Checks

        #region IModalViewModel

        /// <summary>
        /// Modal contract: no right call-to-action, no dismiss callbacks, both validations return
        /// false, and the tracking hooks do nothing.
        /// </summary>
        public bool HasRightCTA => false;

        public Action OnCloseDismissed
        {
            get
            {
                return null;
            }
        }

        public Action OnSaveDismissed
        {
            get
            {
                return null;
            }
        }

        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        public Task<bool> CloseValidate()
        {
            return Task.FromResult(false);
        }

        public void TrackSaveSelected()
        {
        }

        public void TrackCloseSelected()
        {
        }

        public void TrackModalDismissed()
        {
        }

        #endregion IModalViewModel

        /// <summary>
        /// Used only on the prospect path in LoadData. When the original device has an image URL,
        /// it returns that URL unless the summary is loaded, in which case it takes the first
        /// inactive device's URL, or null if none exists. Without a URL, it chooses a backup image
        /// name by physical device type. Other or null types return an empty string.
        /// </summary>
        private string DetermineDeviceImage()
        {
            var physicalDeviceType = _device?.PhysicalDeviceType;

            if (_device.ImageUrl != null)
            {
                return !_isNDEL || _accountLineSummary is null
                    ? _device.ImageUrl
                    : _accountLineSummary?.Devices?.FirstOrDefault(d => !d.Active)?.ImageUrl;
            }

            var imageUrl = string.Empty;

            switch (physicalDeviceType)
            {
                case PhysicalDeviceType.Phone:
                    imageUrl = "mobile_backup";
                    break;
                case PhysicalDeviceType.Tablet:
                    imageUrl = "tablet_backup";
                    break;
                case PhysicalDeviceType.Smartwatch:
                    imageUrl = "watch_backup";
                    break;
            }

            return imageUrl;
        }
    }
}
