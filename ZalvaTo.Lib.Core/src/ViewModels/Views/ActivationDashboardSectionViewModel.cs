/*
 * Builds the display state and actions for one device on an activation dashboard. The constructor
 * computes every bound value once from the device, the optional line summaries and the activation
 * details, then decides whether the activate button works, whether the overflow menu shows, and
 * which sub-section state to show. Pressing activate first checks consent-capture status, then
 * branches to consent capture, an NDEL start modal, a website, watch instructions or a plain
 * activation callback. Navigation leaves this class only through its Action properties, which the
 * owner must assign before the commands run.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Enums;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ActivationDashboardSectionViewModel : BaseViewModel
    {
        private static readonly string TAG = typeof(ActivationDashboardSectionViewModel).Name;

        //Properties
        private readonly DeviceV2 _device;
        private readonly LineSummary _lineSummary;
        private readonly AccountLineSummary _accountLineSummary;
        /// <summary>
        /// True when the line summary carries a prospect device; many later values pick
        /// line-summary data over device data when this is set.
        /// </summary>
        private readonly bool _isNDEL;

        private readonly ActivationDetailsDTO _activationDetails;
        private readonly string _servicesPhoneNumber;
        /// <summary>
        /// Statuses that hide the overflow menu even when every other condition for showing it
        /// holds.
        /// </summary>
        private readonly List<ActivationStatusType> _shouldNotDisplayOverflowMenu;

        //InjectedProperties
        private readonly IActivationService _activationService;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        private readonly ICustomerService _customerService;
        private readonly IConfigurationManager _configurationManager;

        private ActivationDashboardSubSectionViewModel _activationDashboardSubSectionViewModel;

        /// <summary>
        /// Each callback is raised with ?.Invoke, so an unassigned callback makes the matching
        /// action do nothing.
        /// </summary>
        public Action<DeviceV2, ActivationDetailsDTO> OnEditPhoneNumber { get; set; }
        public Action<DeviceV2, bool> OnActivateDevice { get; set; }
        public Action<string, DeviceV2, bool> OnConsentCapture { get; set; }
        public Action OnUpdateActionSheetSender { get; set; }
        public Action<DeviceV2> OnGetNewNumber { get; set; }
        public bool DisplayOverflowMenu { get; }
        public bool CanActivateDevice { get; }
        public bool IsBYOD { get; }
        public bool IsWatch { get; }
        public bool WatchOrBYODDescription { get; }
        public string OverflowMenuIconString { get; }
        public string LineName { get; }
        public string LineNumber { get; }
        public string ImageUrl { get; }
        public string DeviceDescription { get; }
        public string IMEI { get; }
        public string ActivateDeviceButtonText { get; }
        public string BYODDescription { get; }
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> OverflowMenuCommand { get; private set; }
        public ReactiveCommand<System.Reactive.Unit, Task> ActivateDeviceCommand { get; private set; }

        /// <summary>
        /// Filled only by the NDEL branch of ActivateDevice; the two device fields below are
        /// derived from this list on each run.
        /// </summary>
        private List<DeviceV2> _listOfDevices;

        private DeviceV2 _ndelActiveDevice;
        /// <summary>
        /// Read later by NavigateToStartActivation when the NDEL modal is confirmed, so it holds
        /// the value from the most recent activate press.
        /// </summary>
        private DeviceV2 _ndelInActiveDevice;

        public Action OnTriggerCacheRefresh { get; set; }

        /// <summary>
        /// The device must not be null, because IsBYOD and several later values read it without a
        /// null check; both summaries default to null, which means a non-NDEL line.
        /// </summary>
        public ActivationDashboardSectionViewModel(DeviceV2 device, ActivationDetailsDTO activationDetails,
            IDialerHandler dialerHandler, IActionSheetHandler actionSheetHandler, IAlertHandler alertHandler,
            IWebHandler webHandler, IProgressHUDHandler progressHUDHandler,
            LineSummary lineSummary = null, AccountLineSummary accountLineSummary = null)
        {
            // Used raw for the dialer and formatted for the call button title in the
            // porting-failed action sheet.
            _servicesPhoneNumber = DependencyContainer.Get<IConfigurationManager>().ActivationHelpNewPhoneNumber;
            _shouldNotDisplayOverflowMenu = new List<ActivationStatusType> { ActivationStatusType.Pending, ActivationStatusType.PortingPending, ActivationStatusType.Completed };

            //Services
            _activationService = DependencyContainer.Get<IActivationService>();
            _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();
            _customerService = DependencyContainer.Get<ICustomerService>();
            _configurationManager = DependencyContainer.Get<IConfigurationManager>();

            //View Model Properties
            _device = device;

            _lineSummary = lineSummary;
            _accountLineSummary = accountLineSummary;
            _isNDEL = lineSummary?.ProspectDevice != null;

            _activationDetails = activationDetails;

            //Handlers
            ActionSheetHandler = actionSheetHandler;
            AlertHandler = alertHandler;
            DialerHandler = dialerHandler;
            WebHandler = webHandler;
            ProgressHUDHandler = progressHUDHandler;

            //Binding Properties
            IsBYOD = _device.IsBYOD;
            IsWatch = _device?.PhysicalDeviceType == PhysicalDeviceType.Smartwatch;
            WatchOrBYODDescription = IsWatch || IsBYOD;

            // For a watch the line name is wrapped in the localized new-watch format; any other
            // device shows the plain line name.
            LineName = IsWatch ? string.Format(LocalizedStrings.ActivationDashboard_NewWatch, _device?.LineName) : _device?.LineName;

            // The new-number placeholder appears only for NewNumber activations that are neither
            // NDEL nor BYOD; otherwise the NDEL line number or the porting number is formatted.
            LineNumber = _device?.ActivationType == ActivationType.NewNumber && _lineSummary?.ProspectDevice == null && !IsBYOD
                ? LocalizedStrings.ActivationDashboard_NewNumber
                : _phoneNumberFormatProvider?.Format(_isNDEL ? _lineSummary?.LineNumber : _activationDetails?.PortingDetails?.PortTn);

            // DetermineDeviceImage reads _isNDEL and _accountLineSummary, so it must run after
            // both are set.
            ImageUrl = DetermineDeviceImage();

            // An NDEL line with an account summary shows the prospect device description;
            // otherwise brand, model, color and capacity fill the localized format.
            DeviceDescription = _isNDEL && _accountLineSummary != null ? _accountLineSummary?.ProspectDevice?.DeviceDescription : string.Format(LocalizedStrings.ActivationDashboardCell_DeviceDescription, _device?.Brand, _device?.Model, _device?.Color, _device?.Capacity);

            BYODDescription = IsWatch ? LocalizedStrings.ActivationDashboard_WatchDescription : LocalizedStrings.ActivationDashboard_BYODDescription;

            // Same source choice as the description: the prospect device IMEI for NDEL with an
            // account summary, otherwise the device IMEI.
            IMEI = string.Format(LocalizedStrings.ActivationDashboard_IMEIFormat, _isNDEL && _accountLineSummary != null ? _accountLineSummary?.ProspectDevice?.IMEI : _device?.IMEI);

            // DetermineButtonText reads IsBYOD and IsWatch, so it must follow their assignment.
            ActivateDeviceButtonText = DetermineButtonText();

            // The command's output is the Task returned by ActivateDevice, so awaiting completion
            // is left to the subscriber.
            ActivateDeviceCommand = ReactiveCommand.Create<Task>(ActivateDevice);

            OverflowMenuCommand = ReactiveCommand.Create(OverflowMenuPressed);

            if (IsBYOD || IsWatch)
            {
                // BYOD and watch devices always get an enabled button, since their activate press
                // opens a web page instead of in-app activation.
                CanActivateDevice = true;
            }
            else
            {
                if (_isNDEL)
                {
                    // An NDEL line can activate only while its prospect device has not started
                    // activation.
                    CanActivateDevice = _lineSummary?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.NotStarted;
                }
                else
                {
                    // For example, a line that is ActivationReady but whose activation status is
                    // Error yields false, because Error counts as in progress here.
                    var activationInProgress = _device.ActivationStatus == ActivationStatusType.Pending ||
                                               _device.ActivationStatus == ActivationStatusType.PortingPending ||
                                               _device.ActivationStatus == ActivationStatusType.Error;
                    CanActivateDevice = _device?.LineStatus == LineStatusType.ActivationReady && !activationInProgress;
                }
            }

            OverflowMenuIconString = "vertical_overflow_menu";

            // The menu shows only for a non-NDEL port-number activation that is in Error or
            // ActivationReady, whose status is not in the hidden list, and that is not
            // call-to-activate, BYOD or a watch; ActivationReady with status Completed stays
            // hidden.
            DisplayOverflowMenu = _device?.ActivationType == ActivationType.PortNumber && !_isNDEL && (_device.ActivationStatus == ActivationStatusType.Error || _device.LineStatus == LineStatusType.ActivationReady)
                && !_shouldNotDisplayOverflowMenu.Contains((_device?.ActivationStatus).GetValueOrDefault()) && !_device.CallToActivate && !IsBYOD && !IsWatch;

            // Computed last because it depends on CanActivateDevice and the handlers assigned
            // above.
            ActivationDashboardSubSectionViewModel = DetermineSubCellViewModel(CanActivateDevice, _device, _lineSummary);
        }

        public ActivationDashboardSubSectionViewModel ActivationDashboardSubSectionViewModel
        {
            get => _activationDashboardSubSectionViewModel;
            // SetProperty raises the change notification so the view can redraw the sub-section.
            set => SetProperty(ref _activationDashboardSubSectionViewModel, value);
        }

        /// <summary>
        /// The consent check runs first and outranks every other branch, BYOD and watch included;
        /// any exception in any branch ends in a generic error alert.
        /// </summary>
        private async Task ActivateDevice()
        {
            ConsentCaptureStatusDTO response = null;
            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");

                response = await _activationService.GetConsentCaptureStatus(_device?.OrderNumber);

                // Consent capture wins only when the status is Pending or Viewed and a non-blank
                // URL came back; a null response falls through to the other branches.
                if (response != null && (response.ConsentStatus == ConsentStatus.Pending || response.ConsentStatus == ConsentStatus.Viewed)
                    && !string.IsNullOrWhiteSpace(response.ConsentCaptureUrl))
                {
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.ActivateDeviceAction);

                    OnConsentCapture?.Invoke(response.ConsentCaptureUrl, _device, _isNDEL);
                }
                else if (_isNDEL)
                {
                    // Fetches all devices so the active and inactive devices sharing this line id
                    // can be found.
                    _listOfDevices = await _customerService.GetDevices();

                    _ndelActiveDevice = _listOfDevices?.FirstOrDefault(l => (l.LineId == _device.LineId) && l.Active);
                    _ndelInActiveDevice = _listOfDevices?.FirstOrDefault(l => (l.LineId == _device.LineId) && !l.Active);

                    if (_ndelInActiveDevice == null)
                    {
                        _ndelInActiveDevice = new DeviceV2
                        {
                            LineId = _accountLineSummary?.LineId,
                            LineName = _accountLineSummary?.LineName,
                            IMEI = _accountLineSummary?.ProspectDevice?.IMEI,
                            ImageUrl = DetermineDeviceImage(),
                            LineNumber = _accountLineSummary?.LineNumber,
                            Brand = _accountLineSummary?.ProspectDevice?.DeviceDescription
                        };
                    }

                    // The modal describes the active device; confirming it calls
                    // NavigateToStartActivation, which passes the inactive device on.
                    var alert = AlertUtil.CreateStartActivationNDELModal(AnalyticsManager, NavigateToStartActivation, _ndelActiveDevice, _phoneNumberFormatProvider);

                    AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.Activation.ActivateDeviceModalView, alert);

                }
                else if (IsBYOD)
                {
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.ActivateOnWebsite);

                    WebHandler?.ShowNativeWebViewController(_configurationManager.ActivateOnWebsiteURL);
                }
                else if (IsWatch)
                {
                    // Brand and model are joined with a space, skipping null or empty parts, so
                    // Brand "X" with a null model gives "X".
                    var deviceProperties = new Dictionary<string, object>
                    {
                        { AnalyticsVariables.Common.CurrPageElemStrValue, string.Join(" ", new string[] { _device.Brand, _device.Model }.Where(i => i.IsNotNullOrEmpty())) }
                    };

                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.WatchType, deviceProperties);
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.ViewActivationInstructions);

                    WebHandler?.ShowNativeWebViewController(_configurationManager.ViewActivationInstructions);
                }
                else
                {
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.ActivateDeviceAction);

                    OnActivateDevice?.Invoke(_device, _isNDEL);
                }
            }
            catch (Exception ex)
            {
                var alert = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);

                var properties = new Dictionary<string, object>()
                {
                    { AnalyticsConstants.Variables.Common.ModalName, alert.Title }
                };

                // Only the exception message is logged, not the stack trace.
                Logger.Error(TAG, "Activate Device failed due to consent capture - Exception: ", ex.Message.ToString());

                AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.Modals.UnknownErrorModal, alert, properties);
            }
            finally
            {
                // Runs on success and on failure, so the HUD opened above is always dismissed.
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void NavigateToStartActivation()
        {
            // Passes the inactive device found or built during the last NDEL activate press.
            OnActivateDevice?.Invoke(_ndelInActiveDevice, _isNDEL);
        }

        private void OverflowMenuPressed()
        {
            // The sender is updated before the sheet is built and displayed, so the owner can
            // anchor the sheet first.
            OnUpdateActionSheetSender?.Invoke();
            // A porting error offers a new number or a support call; otherwise the sheet offers
            // editing the number or getting a new one.
            var actionSheet = _device.ActivationStatus == ActivationStatusType.Error ? GeneratePortingFailedActionSheetModel() : GeneratePortingActionSheetModel();

            AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.PortingOverflowMenuAction);

            ActionSheetHandler?.DisplayActionSheet(actionSheet);

            AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.PortingActionSheetDisplayed);
        }

        /// <summary>
        /// Returns null when the device can activate; otherwise it separates in-progress states
        /// from error states, and splits errors into correctable or not by CallToActivate and NDEL
        /// failure.
        /// </summary>
        private ActivationDashboardSubSectionViewModel DetermineSubCellViewModel(bool canActivateDevice, DeviceV2 device, LineSummary lineSummary)
        {
            if (canActivateDevice)
            {
                return null;
            }

            var ndelFailed = lineSummary?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.Failed;

            // A Pending device status counts as in progress even on a non-NDEL line.
            var ndelInProgress = lineSummary?.ProspectDevice?.ActivationStatus == NdelProspectDeviceActivationStatus.Started || device.ActivationStatus == ActivationStatusType.Pending;

            if (!ndelFailed && device.ActivationStatus != ActivationStatusType.Error)
            {
                // Neither in progress nor porting pending means nothing to show, for example a
                // Completed device that cannot activate.
                if (!ndelInProgress && device.ActivationStatus != ActivationStatusType.PortingPending)
                {
                    return null;
                }

                return ActivationDashboardSubSectionViewModel.NewInProgressState(device, DialerHandler);
            }

            // Example: a non-NDEL device in Error with CallToActivate false gets the correctable
            // state; the same device with CallToActivate true, or any failed NDEL prospect, gets
            // the non-correctable one.
            if (!device.CallToActivate && !ndelFailed)
            {
                return ActivationDashboardSubSectionViewModel.NewCorrectableErrorState(device, DialerHandler, WebHandler);
            }

            return ActivationDashboardSubSectionViewModel.NewNonCorrectableErrorState(device, DialerHandler);
        }

        private ActionSheetModel GeneratePortingActionSheetModel() =>
            new ActionSheetModel
            {
                Title = _device.LineName,
                Message = _phoneNumberFormatProvider?.Format(_activationDetails?.PortingDetails?.PortTn),
                Buttons = new List<ActionSheetButton>
                {
                    new ActionSheetButton
                    {
                        ButtonTitle = LocalizedStrings.ActivationDashboard_ActionSheet_EditYourNumber,
                        ButtonImageTitle = "bw_pencil",
                        ButtonType = ActionSheetButtonType.Default,
                        OnButtonPressed = () =>
                        {
                            AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.PortingActionSheetEditCurrentNumberAction);

                            OnEditPhoneNumber?.Invoke(_device, _activationDetails);
                            // Button handlers return a Task, so synchronous handlers return an
                            // already completed one.
                            return Task.CompletedTask;
                        }
                    },
                    new ActionSheetButton
                    {
                        ButtonTitle = LocalizedStrings.ActivationDashboard_ActionSheet_GetNewNumber,
                        ButtonImageTitle = "bw_mobile",
                        ButtonType = ActionSheetButtonType.Default,
                        OnButtonPressed = OnGetANewNumberButtonPressed
                    }
                }
            };

        private ActionSheetModel GeneratePortingFailedActionSheetModel() =>
            new ActionSheetModel
            {
                Title = _device.LineName,
                Message = _phoneNumberFormatProvider?.Format(_activationDetails?.PortingDetails?.PortTn),
                Buttons = new List<ActionSheetButton>
                {
                    new ActionSheetButton
                    {
                        ButtonTitle = LocalizedStrings.ActivationDashboard_ActionSheet_GetNewNumber,
                        ButtonImageTitle = "bw_mobile",
                        ButtonType = ActionSheetButtonType.Default,
                        OnButtonPressed = OnGetANewNumberButtonPressed
                    },
                    new ActionSheetButton
                    {
                        ButtonTitle = $"Call {_phoneNumberFormatProvider.Format(_servicesPhoneNumber)}",
                        ButtonImageTitle = "bw_outgoing_call",
                        ButtonType = ActionSheetButtonType.Default,
                        OnButtonPressed = () =>
                        {
                            AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.PortingFailureActionSheetCallAction);

                            // Dials the unformatted configured number with a tel: prefix, while
                            // the button title shows the formatted form.
                            DialerHandler?.OnDial("tel:" + _servicesPhoneNumber);
                            return Task.CompletedTask;
                        }
                    }
                }
            };


        /// <summary>
        /// Shared by both action sheets, so the same analytics event fires from either one.
        /// </summary>
        private Task OnGetANewNumberButtonPressed()
        {
            AnalyticsManager?.Track(AnalyticsEvents.Activation.ActivationDashboard.PortingActionSheetGetNewNumberAction);
            OnGetNewNumber?.Invoke(_device);
            return Task.CompletedTask;
        }

        /// <summary>
        /// A device with its own image URL uses it unless it is NDEL with an account summary;
        /// without a URL a bundled fallback name is picked by device type.
        /// </summary>
        private string DetermineDeviceImage()
        {
            var deviceType = _device?.PhysicalDeviceType;
            var imageName = string.Empty;

            if (_device.ImageUrl != null)
            {
                if (!_isNDEL || _accountLineSummary == null)
                {
                    return _device.ImageUrl;
                }

                // Takes the first inactive device image from the account summary, which is null
                // when there is no such device or it has no image.
                return _accountLineSummary?.Devices?.FirstOrDefault(d => !d.Active)?.ImageUrl;

            }
            else
            {
                switch (deviceType)
                {
                    case PhysicalDeviceType.Phone:
                        imageName = "mobile_backup";
                        break;
                    case PhysicalDeviceType.Tablet:
                        imageName = "tablet_backup";
                        break;
                    case PhysicalDeviceType.Smartwatch:
                        imageName = "watch_backup";
                        break;
                }
            }

            // Device types outside phone, tablet and watch fall through to an empty image name.
            return imageName;
        }

        /// <summary>
        /// BYOD is checked before watch, so a BYOD watch gets the website text.
        /// </summary>
        private string DetermineButtonText()
        {
            if (IsBYOD)
            {
                return LocalizedStrings.ActivationDashboard_ActivateOnWebsite;
            }
            if (IsWatch)
            {
                return LocalizedStrings.ActivationDashboard_ViewActivationInstructions;
            }
            return LocalizedStrings.ActivationDashboard_ActivateDevice;
        }

    }
}
