/*
 * Drives a screen where the user opens a consent web page for agreements and, on returning, has
 * the consent status checked before activation goes on. NewInstance fills in the device, the URL,
 * the NDEL flag and both commands, while the constructor only sets the texts, so instances are
 * meant to come from NewInstance. ViewAgreements opens the web view and sets _isComingFromWebPage.
 * The next Resume sees that flag, refreshes and queries the consent status, then starts activation
 * (directly, or through a modal when NDEL is set) or invokes OnCancel. Errors during that check
 * show a generic error alert and are tracked as a failed experience.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstants.EventNames;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ReviewAgreementsViewModel : ScreenViewModel
    {
        /// <summary>
        /// Used as the log category when Resume logs a consent capture failure.
        /// </summary>
        private static readonly string TAG = typeof(ReviewAgreementsViewModel).Name;

        public string Title { get; private set; }
        public string Description { get; private set; }
        public string ViewAgreementsButtonText { get; private set; }
        public string CancelButtonText { get; private set; }
        public string ConsentCaptureUrl { get; private set; }
        public string DocumentImage { get; private set; }
        /// <summary>
        /// SetProperty raises change notification, but ViewAgreements and Resume read and write
        /// _isComingFromWebPage directly, so their changes go without it.
        /// </summary>
        public bool IsComingFromWebPage {
            get => _isComingFromWebPage;
            set => SetProperty(ref _isComingFromWebPage, value);
        }

        /// <summary>
        /// Set by NewInstance; its OrderNumber keys the consent status query and its LineId selects
        /// the matching devices in the NDEL path.
        /// </summary>
        private DeviceV2 _device;
        private bool _isNDEL;
        private AccountLineSummary _accountLineSummary;
        private bool _isComingFromWebPage;
        private List<DeviceV2> _listOfDevices;
        /// <summary>
        /// Filled only in the NDEL path of Resume: the active device is shown in the modal, and the
        /// inactive one is what NavigateToStartActivation hands on.
        /// </summary>
        private DeviceV2 _ndelActiveDevice;
        private DeviceV2 _ndelInActiveDevice;

        // Action Callbacks
        public Action OnViewAgreements { get; set; }
        public Action OnCancel { get; set; }
        /// <summary>
        /// Receives the device to activate and the NDEL flag; in the NDEL path the device is the
        /// inactive device for the same line.
        /// </summary>
        public Action<DeviceV2, bool> OnStartActivation { get; set; }

        /// <summary>
        /// Both commands stay null until NewInstance assigns them.
        /// </summary>
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> ViewAgreementsButtonCommand;
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> CancelButtonCommand;

        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        private readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();
        private readonly IPlanService _planService = DependencyContainer.Get<IPlanService>();

        /// <summary>
        /// Declares ConsentCaptureStatus as this screen's cache refresh type; Resume also triggers
        /// that type explicitly before querying.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>() {
            CacheRefreshType.ConsentCaptureStatus
        };

        public ReviewAgreementsViewModel()
        {
            ScreenTitle = LocalizedStrings.Activation_ReviewAgreements;
            Title = LocalizedStrings.Activation_ReviewAgreementsTitle;
            Description = LocalizedStrings.Activation_ReviewAgreementsDescription;
            ViewAgreementsButtonText = LocalizedStrings.Activation_ViewAgreements;
            CancelButtonText = LocalizedStrings.Cancel;
        }

        /// <summary>
        /// Builds the instance through the container, then fills in the fields that Resume and the
        /// commands depend on.
        /// </summary>
        public static ReviewAgreementsViewModel NewInstance(String consentCaptureUrl, DeviceV2 device, bool isNDEL)
        {
            var instance = DependencyContainer.Get<ReviewAgreementsViewModel>();
            instance._device = device;
            instance._isNDEL = isNDEL;
            instance.ConsentCaptureUrl = consentCaptureUrl;
            instance.ViewAgreementsButtonCommand = ReactiveUI.ReactiveCommand.Create(
                instance.ViewAgreements);
            instance.CancelButtonCommand = ReactiveUI.ReactiveCommand.Create(
                instance.Cancel);
            instance.DocumentImage = "document_icon";
            return instance;
        }

        protected override string InitializedAnalyticsId => AnalyticsEvents.Activation.ReviewAgreements.ReviewAgreementsPageView;

        protected override bool HasOnlyPreloadedData => true;

        /// <summary>
        /// The flag is set even when WebHandler is null, so the next Resume still runs the consent
        /// check.
        /// </summary>
        private void ViewAgreements()
        {
            AnalyticsManager?.Track(AnalyticsEvents.Activation.ReviewAgreements.ViewAgreementsButtonAction);
            WebHandler?.ShowNativeWebViewController(ConsentCaptureUrl);
            _isComingFromWebPage = true;
        }

        /// <summary>
        /// Also handed to the NDEL start activation modal as its cancel action, so dismissing the
        /// modal tracks a cancel and leaves the screen.
        /// </summary>
        private void Cancel()
        {
            AnalyticsManager?.Track(AnalyticsEvents.CommonActions.GenericCancelAction);
            OnCancel?.Invoke();
        }
        /// <summary>
        /// Used as the modal's start action; by then Resume has found or built _ndelInActiveDevice.
        /// </summary>
        private void NavigateToStartActivation()
        {
            OnStartActivation?.Invoke(_ndelInActiveDevice, _isNDEL);
        }

        /// <summary>
        /// Runs the consent check only after a return from the web view; base.Resume runs
        /// afterwards in every case, including after a caught error.
        /// </summary>
        public override async Task Resume()
        {
            if (_isComingFromWebPage)
            {
                ConsentCaptureStatusDTO consentCaptureStatus = null;

                try
                {
                    ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.Activation_VerifyingAgreements);
                    // Triggers a refresh of the consent status, then pauses four seconds before
                    // querying it.
                    TriggerCacheRefresh(CacheRefreshType.ConsentCaptureStatus, null, true);
                    await Task.Delay(4000);

                    consentCaptureStatus = await _activationService.GetConsentCaptureStatus(_device?.OrderNumber);

                    // Cleared only after the status fetch returns, so if the delay or fetch throws
                    // the flag stays set and the next Resume checks again.
                    _isComingFromWebPage = false;

                    // Only Completed continues to activation; Viewed, any other status, or a null
                    // result all fall to the branch that cancels.
                    if (consentCaptureStatus?.ConsentStatus is ConsentStatus.Completed)
                    {
                        var analytics = new Dictionary<string, object>()
                        {
                            { AnalyticsVariables.Common.CurrPageElemStrValue, AnalyticsValues.Activation.ReviewAgreements.DocuSignExperienceCompleted }
                        };
                        AnalyticsManager?.Track(AnalyticsEvents.Activation.ReviewAgreements.ConsentCaptureApplicationActivity, analytics);

                        if (_isNDEL)
                        {
                            // The account line summary must be loaded before the fallback device
                            // below, because DetermineDeviceImage reads it.
                            _accountLineSummary = await _planService.GetAccountLineSummary(_device?.LineId);
                            _listOfDevices = await _customerService.GetDevices();
                            // Devices on the same line are split by Active: true gives the device
                            // shown in the modal, false the one passed on to activation.
                            _ndelActiveDevice = _listOfDevices?.FirstOrDefault(l => l.LineId == _device.LineId && l.Active == true);
                            _ndelInActiveDevice = _listOfDevices?.FirstOrDefault(l => l.LineId == _device.LineId && l.Active == false);
                            // When the list has no inactive device for the line, one is assembled
                            // from the summary and its prospect device.
                            _ndelInActiveDevice ??= new DeviceV2()
                            {
                                LineId = _accountLineSummary?.LineId,
                                LineName = _accountLineSummary?.LineName,
                                IMEI = _accountLineSummary?.ProspectDevice?.IMEI,
                                ImageUrl = DetermineDeviceImage(),
                                LineNumber = _accountLineSummary?.LineNumber,
                                Brand = _accountLineSummary?.ProspectDevice?.DeviceDescription
                            };
                            // The modal shows the active device and wires
                            // NavigateToStartActivation as its start action and Cancel as its
                            // cancel action.
                            AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.Activation.ActivateDeviceModalView, AlertUtil.CreateStartActivationNDELModal(AnalyticsManager, NavigateToStartActivation, _ndelActiveDevice, _phoneNumberFormatProvider, Cancel));
                        }
                        else
                        {
                            OnStartActivation?.Invoke(_device, _isNDEL);
                        }
                    }
                    else
                    {
                        // Viewed is tracked as Viewed; every other status, including a null
                        // result, is tracked as Pending.
                        var analytics = new Dictionary<string, object>()
                        {
                            { AnalyticsVariables.Common.CurrPageElemStrValue, consentCaptureStatus?.ConsentStatus is ConsentStatus.Viewed ? AnalyticsValues.Activation.ReviewAgreements.DocuSignExperienceViewed : AnalyticsValues.Activation.ReviewAgreements.DocuSignExperiencePending }
                        };
                        AnalyticsManager?.Track(AnalyticsEvents.Activation.ReviewAgreements.ConsentCaptureApplicationActivity, analytics);
                        OnCancel?.Invoke();
                    }

                }
                catch (Exception ex)
                {
                    var errorAlertOptions = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);
                    var errorAnalytics = new Dictionary<string, object>()
                    {
                        { AnalyticsConstants.Variables.Common.ModalName, errorAlertOptions.Title },
                    };
                    // Only the exception message is logged; the user then sees the generic error
                    // modal, and a failed experience is tracked.
                    Logger.Error(ReviewAgreementsViewModel.TAG, "Activate Device failed due to consent capture - Exception: ", ex.Message.ToString());
                    AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.Modals.UnknownErrorModal, errorAlertOptions, errorAnalytics);
                    var analytics = new Dictionary<string, object>()
                    {
                        { AnalyticsVariables.Common.CurrPageElemStrValue, AnalyticsValues.Activation.ReviewAgreements.DocuSignExperienceFailed }
                    };
                    AnalyticsManager?.Track(AnalyticsEvents.Activation.ReviewAgreements.ConsentCaptureApplicationActivity, analytics);
                }
                finally
                {
                    // Dismisses the progress HUD on every path, including after the error alert
                    // has been shown.
                    ProgressHUDHandler?.DismissProgressHUD();
                }
            }
            await base.Resume();
        }

        /// <summary>
        /// With an image URL on _device: in the NDEL path with a loaded summary, returns the first
        /// inactive summary device's image (possibly null), otherwise _device's own URL. Without
        /// one, maps the physical type to a backup image name, e.g. Tablet gives "tablet_backup"; a
        /// missing or unlisted type gives an empty string.
        /// </summary>
        private String DetermineDeviceImage()
        {
            var type = _device?.PhysicalDeviceType;
            var deviceBackupImage = String.Empty;

            // If the device has an image, use that image
            if (_device.ImageUrl != null)
            {
                // If its NDEL RL:
                if (_isNDEL && _accountLineSummary != null)
                {
                    return _accountLineSummary?.Devices?.FirstOrDefault(d => d.Active == false)?.ImageUrl;
                }
                else
                {
                    return _device.ImageUrl;
                }
            }
            else if (type.HasValue)
            {
                switch (type)
                {
                    case PhysicalDeviceType.Phone:
                        deviceBackupImage = "mobile_backup";
                        break;
                    case PhysicalDeviceType.Tablet:
                        deviceBackupImage = "tablet_backup";
                        break;
                    case PhysicalDeviceType.Smartwatch:
                        deviceBackupImage = "watch_backup";
                        break;
                }
            }

            return deviceBackupImage;
        }
    }
}
