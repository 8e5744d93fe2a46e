/*
 * Shows the "ready to activate" screen for one line and starts activation from it. NewInstance
 * takes the view model from the container, stores the device and the NDEL flag, and fills the
 * display text at once. Start then fetches activation details for non-NDEL lines and runs the same
 * initialization again, so the shown number and button text reflect the fetched details. Continue
 * either hands off at once for port-number activations, or sends an activation request, refreshes
 * the cache, reloads the device and then calls the Continue callback. The host wires navigation
 * through the Action properties.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class StartActivationViewModel : ScreenViewModel, IModalViewModel
    {
        #region Properties

        /// <summary>
        /// Compared with the porting carrier name to set _isAlbetoVoice, which is passed on through
        /// the Continue callback.
        /// </summary>
        private const string AlbetoVoiceType = "Albeto Voice";
        public string StartActivationText { get; set; }
        public string StartActivationSIMCardText { get; set; }
        public string LineName { get; set; }
        public string ContinueButtonText { get; set; }
        public string ViewSimCardInstructionButtonText { get; set; }

        private string _keepOrNewNumberButtonText;
        public string KeepOrNewNumberButtonText { get => _keepOrNewNumberButtonText; set => SetProperty(ref _keepOrNewNumberButtonText, value); }

        private DeviceV2 _device;
        /// <summary>
        /// Stays null until LoadData fetches it, and is never fetched for NDEL lines, so every read
        /// of it before then goes through null-conditional access.
        /// </summary>
        private ActivationDetailsDTO _activationDetails;
        /// <summary>
        /// Filled only for NDEL lines, from the device IMEI; otherwise null when handed to the
        /// Continue callback.
        /// </summary>
        private string _prospectDeviceIMEI;
        /// <summary>
        /// True only when the fetched details have Type PortNumber. It decides whether Continue
        /// skips the activation call and whether the keep/new number button opens the new-number
        /// modal.
        /// </summary>
        private bool _isPortNumber;
        private bool _isAlbetoVoice;
        private bool _isNDEL;

        /// <summary>
        /// These three come from the container as fields are initialized, while the number
        /// formatter arrives through the constructor.
        /// </summary>
        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        private readonly ICacheManager _cacheManager = DependencyContainer.Get<ICacheManager>();
        private readonly ICustomerService _customerService = DependencyContainer.Get<ICustomerService>();
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;

        private bool _isPhone;
        public bool IsPhone
        {
            get => _isPhone;
            set => SetProperty(ref _isPhone, value);
        }

        private string _lineNumber;
        public string LineNumber
        {
            get => _lineNumber;
            set => SetProperty(ref _lineNumber, value);
        }

        protected override List<CacheRefreshType> CacheRefreshTypes { get; } = new List<CacheRefreshType>
        {
            CacheRefreshType.LineActivationStatusChange
        };

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.Activation.ReadyToActivatePageView;

        private static readonly string TAG = typeof(StartActivationViewModel).Name;

        #endregion

        #region Constructor

        /// <summary>
        /// Sets only the text that does not depend on the device. The SIM instructions command is
        /// created here, while the other two commands are created in InitializeProperties.
        /// </summary>
        public StartActivationViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;

            ScreenTitle = LocalizedStrings.AccountLine_StatusButton_ReadyToActivate;
            ContinueButtonText = LocalizedStrings.Continue;
            ViewSimCardInstructionButtonText = LocalizedStrings.AccountLine_ViewSIMCardInstructions;

            ViewSimCardInstructionsCommand = ReactiveUI.ReactiveCommand.Create(OnViewSimCardInstructions);
        }

        /// <summary>
        /// Use this rather than the constructor: the device, NDEL flag and IMEI must be stored
        /// before InitializeProperties reads them.
        /// </summary>
        public static StartActivationViewModel NewInstance(DeviceV2 device = null, bool isNDEL = false)
        {
            var viewModel = DependencyContainer.Get<StartActivationViewModel>();

            viewModel._device = device;
            viewModel._isNDEL = isNDEL;
            viewModel._prospectDeviceIMEI = isNDEL ? device?.IMEI : null;
            viewModel.InitializeProperties();

            return viewModel;
        }

        /// <summary>
        /// Runs twice for non-NDEL lines: first with _activationDetails null, so _isPortNumber is
        /// false and the new-number text is shown, then again after LoadData fetches the details.
        /// Each run replaces DeviceActivationInfoViewModel and both commands.
        /// </summary>
        private void InitializeProperties()
        {
            // An NDEL device never counts as a phone, whatever its physical type.
            IsPhone = !_isNDEL && _device?.PhysicalDeviceType == PhysicalDeviceType.Phone;

            // NDEL lines show the device's own number; other lines show the port number from the
            // details, which is null until they are loaded.
            var phoneNumber = _isNDEL ? _phoneNumberFormatProvider.Format(_device?.LineNumber) : _phoneNumberFormatProvider.Format(_activationDetails?.PortingDetails?.PortTn);

            _isPortNumber = _activationDetails?.Type == ActivationType.PortNumber;
            _isAlbetoVoice = _activationDetails?.PortingDetails?.CarrierName == AlbetoVoiceType;

            // Example: a non-NDEL line whose details have Type PortNumber shows the formatted port
            // number; with Type NewNumber it shows the localized new-number text instead.
            LineNumber = _isNDEL || _isPortNumber ? phoneNumber : LocalizedStrings.AccountLine_NewNumber;
            LineName = _device?.LineName;

            StartActivationText = _isNDEL
                ? string.Format(LocalizedStrings.AccountLine_ReadyToActivateTextNDEL, LineName)
                : string.Format(LocalizedStrings.AccountLine_ReadyToActivateText, LineName);
            StartActivationSIMCardText = LocalizedStrings.AccountLine_ReadyToActivateSIMCardText;

            // The label offers the opposite choice: a porting line is offered a new number, and
            // any other line is offered to keep its current number.
            KeepOrNewNumberButtonText = _isPortNumber
                ? LocalizedStrings.AccountLine_GetANewNumber
                : LocalizedStrings.AccountLine_KeepYourCurrentNumber;

            DeviceActivationInfoViewModel = new DeviceActivationInfoViewModel(_device);

            ContinueActivationCommand = ReactiveUI.ReactiveCommand.CreateFromTask(OnContinue);
            KeepYourCurrentNumberCommand = ReactiveUI.ReactiveCommand.Create(OnKeepYourCurrentNumber);
        }

        #endregion

        #region Overriden Methods

        public override async Task Start()
        {
            await base.Start();

            await LoadData();
        }

        private async Task LoadData()
        {
            // NDEL lines skip the fetch entirely and keep the values set by NewInstance.
            var loadDataFuncAsync = new Func<Task>(async () =>
            {
                if (!_isNDEL)
                {
                    _activationDetails = await _activationService.GetActivationDetailsByLineID(_device.LineId);
                    InitializeProperties();
                }
            });

            await HandleLoadData(loadDataFuncAsync, null, true);
        }

        #endregion

        #region Public Properties and Methods

        private DeviceActivationInfoViewModel _deviceActivationInfoViewModel;
        public DeviceActivationInfoViewModel DeviceActivationInfoViewModel
        {
            get => _deviceActivationInfoViewModel;
            set => SetProperty(ref _deviceActivationInfoViewModel, value);
        }

        public ReactiveUI.ReactiveCommand<Unit, Unit> ContinueActivationCommand { get; private set; }
        public ReactiveUI.ReactiveCommand<Unit, Unit> ViewSimCardInstructionsCommand { get; private set; }
        public ReactiveUI.ReactiveCommand<Unit, Unit> KeepYourCurrentNumberCommand { get; private set; }

        public Action SIMCardVM { get; set; }
        public Action OnDismiss { get; set; }
        public Action<DeviceV2, bool, bool, ActivationDetailsDTO, string> Continue { get; set; }
        public Action<DeviceV2, ActivationDetailsDTO> OnKeepCurrentNumberSelected { get; set; }

        /// <summary>
        /// On the port-number path nothing is sent to the service, and no progress HUD is shown. It
        /// only tracks the action and calls Continue with the current state.
        /// </summary>
        private async Task OnContinue()
        {
            if (_isPortNumber)
            {
                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ContinueButtonAction);
                Continue?.Invoke(_device, _isPortNumber, _isAlbetoVoice, _activationDetails, _prospectDeviceIMEI);
                return;
            }

            // Non-NDEL lines send a body built from _activationDetails; NDEL lines send only the
            // line ID.
            var activationRequestFunc = !_isNDEL ? () => _activationService.ActivateLine(_device.LineId, SetupActivateLineBody(), false) : new Func<Task>(() => _activationService?.ActivateNdelLine(_device.LineId));

            try
            {
                ProgressHUDHandler?.ShowProgressHUD(string.Empty);

                await activationRequestFunc();
                _cacheManager?.OnCacheRefresh(CacheRefreshType.LineActivationStatusChange);

                // Replaces the device with a fresh copy after activation, so the Continue callback
                // receives its updated state.
                _device = await _customerService.GetDeviceByLineId(_device.LineId);

                AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ContinueButtonAction);
                Continue?.Invoke(_device, _isPortNumber, _isAlbetoVoice, _activationDetails, _prospectDeviceIMEI);
            }
            catch (Exception ex)
            {
                // Any failure in the activation, the cache refresh or the device reload lands
                // here. Only the exception message is logged, the generic error alert is shown,
                // and Continue is not called.
                Logger.Error(TAG, $"{nameof(OnContinue)} failed - Exception: ", ex.Message.ToString());

                HandleGenericErrorAlert();
            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void OnViewSimCardInstructions()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.SimCardInstructionsAction);
            SIMCardVM?.Invoke();
        }

        /// <summary>
        /// For porting lines this button asks for confirmation through a modal whose confirm action
        /// runs OnGetANewNumber. For other lines it tracks the action and hands off to
        /// OnKeepCurrentNumberSelected.
        /// </summary>
        private void OnKeepYourCurrentNumber()
        {
            if (_isPortNumber)
            {
                AlertHandler?.DisplayAlert(AnalyticsManager,
                                           AnalyticsConstantsFile.AnalyticsEvents.Activation.GetANewNumberModalView,
                                           AlertUtil.CreateGetANewNumberModal(OnGetANewNumber, AnalyticsManager));
                return;
            }

            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.KeepCurrentNumberAction);
            OnKeepCurrentNumberSelected?.Invoke(_device, _activationDetails);
        }

        private async Task OnGetANewNumber()
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD(string.Empty);

                // Type is changed in place before the request so that SetupActivationBody leaves
                // out the porting details. The change stays even if the update call throws, while
                // _isPortNumber and the texts are not recomputed here.
                _activationDetails.Type = ActivationType.NewNumber;
                await _activationService.UpdateActivationLine(_device.LineId, SetupActivationBody());
                TriggerCacheRefresh(CacheRefreshType.LineActivationStatusChange);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, $"{nameof(OnGetANewNumber)} failed - Exception: ", ex.Message.ToString());

                HandleGenericErrorAlert();
            }
            finally
            {
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void OnClose()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelPageAction);
            OnDismiss?.Invoke();
        }

        /// <summary>
        /// The alert title is also sent as the modal name in the analytics values.
        /// </summary>
        private void HandleGenericErrorAlert()
        {
            var alert = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);

            var values = new Dictionary<string, object>() { { AnalyticsConstants.Variables.Common.ModalName, alert.Title } };

            AlertHandler?.DisplayAlert(AnalyticsManager,
                                       AnalyticsConstantsFile.AnalyticsEvents.Modals.UnknownErrorModal,
                                       alert, values);
        }

        /// <summary>
        /// Porting details are included only for PortNumber; for example, after OnGetANewNumber
        /// sets Type to NewNumber, the body carries just the type.
        /// </summary>
        private ActivationBody SetupActivationBody()
        {
            if (_activationDetails.Type == ActivationType.PortNumber)
            {
                return new ActivationBody
                {
                    Type = _activationDetails.Type,
                    PortingDetails = _activationDetails.PortingDetails
                };
            }

            return new ActivationBody
            {
                Type = _activationDetails.Type
            };
        }

        /// <summary>
        /// Same rule as SetupActivationBody, but it builds the body for the activation call in
        /// OnContinue.
        /// </summary>
        private ActivateLineBody SetupActivateLineBody()
        {
            if (_activationDetails.Type == ActivationType.PortNumber)
            {
                return new ActivateLineBody
                {
                    Type = _activationDetails.Type,
                    PortingDetails = _activationDetails.PortingDetails
                };
            }

            return new ActivateLineBody
            {
                Type = _activationDetails.Type
            };
        }

        #endregion

        #region Interface Properties and Methods

        /// <summary>
        /// This modal has no save action: SaveValidate always reports false and the save hooks do
        /// nothing.
        /// </summary>
        public bool HasRightCTA => false;

        public Action OnCloseDismissed { get; }
        public Action OnSaveDismissed { get; }

        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Closing always succeeds: it tracks the cancel action, calls OnDismiss, then returns
        /// true.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            OnClose();

            return Task.FromResult(true);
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

        #endregion

        #region Analytics

        public override void TrackScreenInitialization()
        {
            // Analytics label is the fixed "NDEL device" text for NDEL lines, otherwise the
            // device's activation type, or null when there is no device.
            var deviceActivationType = _isNDEL ? "NDEL device" : _device?.ActivationType.ToString();

            var data = new Dictionary<string, object>()
            {
                {AnalyticsConstants.Variables.RenderingStatus, AnalyticsConstants.Values.RenderingStatus.NoRender },
                {AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, deviceActivationType }
            };

            AnalyticsManager?.TrackScreenInitialization(
                InitializedAnalyticsId,
                data);

            // When the screen shows only preloaded data, the rendered event is sent right after
            // initialization.
            if (HasOnlyPreloadedData)
            {
                TrackScreenRendered();
            }
        }

        /// <summary>
        /// The caller's dictionary is filled in place. Because Dictionary.Add is used, it throws if
        /// that dictionary already holds either key.
        /// </summary>
        public override void TrackScreenRendered(bool hasError = false, Dictionary<string, object> values = null)
        {
            var deviceActivationType = _isNDEL ? "NDEL device" : _device?.ActivationType.ToString();
            var renderedEvent = hasError ? AnalyticsConstants.Values.RenderingStatus.Error : AnalyticsConstants.Values.RenderingStatus.Complete;

            if (values == null)
            {
                values = new Dictionary<string, object>();
            }

            values.Add(AnalyticsConstants.Variables.RenderingStatus, renderedEvent);
            values.Add(AnalyticsConstantsFile.AnalyticsVariables.Common.PageViewAdditionalInfo, deviceActivationType);

            AnalyticsManager?.Track(InitializedAnalyticsId, values);
        }

        #endregion
    }
}
