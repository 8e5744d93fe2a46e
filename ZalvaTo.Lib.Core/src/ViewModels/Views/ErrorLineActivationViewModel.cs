/*
 * Builds the screen shown when a line fails to activate, choosing between an "unable to transfer"
 * variant for number ports and a generic "unable to activate" variant. The constructor works out
 * two flags, HasUnableToTransfer and DeviceIn6PErrorState, from the device and activation details.
 * It then derives the title, details text, line number, and the support button's text and command
 * from those flags. UpdateViewModelWithNewStatus recomputes the same values from a fresh status
 * DTO and keeps the stored device and details. Button presses are tracked through
 * AnalyticsManager, then forwarded to the dialer, the web handler, or callbacks the host sets.
 */
using System;
using System.Reactive;

using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class ErrorLineActivationViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Backing fields for the two flags that every text and command choice below depends on.
        /// </summary>
        bool _hasUnableToTransfer, _deviceIn6PErrorState;
        /// <summary>
        /// Kept after construction so UpdateViewModelWithNewStatus and the button handlers can
        /// reuse the same device and details; only the status DTO changes on update.
        /// </summary>
        DeviceV2 _device;
        ActivationDetailsDTO _activationDetails;

        readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        readonly IConfigurationManager _configurationManager;

        string _errorImage, _lineName, _lineNumber, _unableToActivateDetails, _okButtonText;
        public string _customerSupportButtonText;
        string _learnHowToGetTransferPinButtonText;
        ReactiveCommand<Unit, Unit> _customerSupportCommand;

        /// <summary>
        /// Substring matched against the porting carrier name. A match keeps the transfer variant
        /// even when the device has a 6P porting error. string.Contains(string) is an ordinal,
        /// case-sensitive match.
        /// </summary>
        private const string verizon = "Verizon";

        #endregion

        #region Constructor and Helpers

        public ErrorLineActivationViewModel(DeviceV2 device, ActivationDetailsDTO activationDetails, IDialerHandler dialerHandler, IWebHandler webHandler)
        {
            // Resolved from the container rather than passed in. The format provider is called
            // without a null check at several places below.
            _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();
            _configurationManager = DependencyContainer.Get<IConfigurationManager>();
            _device = device;
            _activationDetails = activationDetails;
            DialerHandler = dialerHandler;
            WebHandler = webHandler;
            // The transfer variant needs a non-null device, ActivationType PortNumber and
            // CallToActivate false. It also needs either no 6P porting error or a carrier name
            // containing "Verizon". Example: a port with a 6P error and carrier "Verizon Wireless"
            // gives true; the same port with any other carrier gives false, which falls back to
            // the generic screen. A missing carrier name makes the chain null, so "== true" treats
            // it as no match.
            HasUnableToTransfer = device != null && device.ActivationType == ActivationType.PortNumber && !device.CallToActivate &&
                                 (!PortingErrorCodeUtil.DeviceHas6PPortingError(_device) || _activationDetails?.PortingDetails?.CarrierName?.Contains(verizon) == true);

            // Computed independently of the transfer flag, so it can be true while
            // HasUnableToTransfer is false. It only changes the details text when the transfer
            // variant is active.
            DeviceIn6PErrorState = PortingErrorCodeUtil.DeviceHas6PPortingError(device);

            ScreenTitle = HasUnableToTransfer ? LocalizedStrings.AccountLine_UnableToTransfer : LocalizedStrings.Activation_UnableToActivateTitle;
            OkButtonText = LocalizedStrings.Alert_Ok;
            LearnHowToGetTransferPinButtonText = LocalizedStrings.ActivationDashboard_LearnHowToGetATransferPin;
            ErrorImage = "activation_error_image";

            LineName = device?.LineName;
            LineNumber = DetermineLineNumber(device, activationDetails);
            // There are three outcomes. The generic details apply when not in the transfer
            // variant; otherwise the 6P or the regular carrier-info description is used. Both
            // descriptions are formatted with the line name, and a null name formats as empty.
            UnableToActivateDetails = !HasUnableToTransfer ? LocalizedStrings.Activation_UnableToActivateDetails : DeviceIn6PErrorState ? string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription6P, device?.LineName) : string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription, device?.LineName);
            // The transfer variant shows "update carrier info". Otherwise the "call us" text
            // embeds the help number, formatted by the provider.
            CustomerSupportButtonText = HasUnableToTransfer ? LocalizedStrings.ActivationDashboard_UpdateCarrierInfo : string.Format(LocalizedStrings.Activation_UnableToActivateCallUs, _phoneNumberFormatProvider.Format(_configurationManager?.ActivationHelpNewPhoneNumber, false));

            LearnToGetTransferPinCommand = ReactiveCommand.Create(LearnHowToGetTransferPin);
            OkButtonCommand = ReactiveCommand.Create(OkButtonPressed);
            // Chosen once here to match the button text. Because the property setter goes through
            // SetProperty, replacing the command on update notifies bound views.
            CustomerSupportCommand = HasUnableToTransfer ? ReactiveCommand.Create(UpdateCarrierInfoButtonPressed) : ReactiveCommand.Create(CallCustomerSupportButtonPressed);
        }
        #endregion
        #region Properties

        public bool HasUnableToTransfer
        {
            get => _hasUnableToTransfer;
            set => SetProperty(ref _hasUnableToTransfer, value);
        }

        public bool DeviceIn6PErrorState
        {
            get => _deviceIn6PErrorState;
            set => SetProperty(ref _deviceIn6PErrorState, value);
        }

        public string ErrorImage
        {
            get => _errorImage;
            set => SetProperty(ref _errorImage, value);
        }

        public string LineName
        {
            get => _lineName;
            set => SetProperty(ref _lineName, value);
        }

        public string LineNumber
        {
            get => _lineNumber;
            set => SetProperty(ref _lineNumber, value);
        }

        public string UnableToActivateDetails
        {
            get => _unableToActivateDetails;
            set => SetProperty(ref _unableToActivateDetails, value);
        }

        public string CustomerSupportButtonText
        {
            get => _customerSupportButtonText;
            set => SetProperty(ref _customerSupportButtonText, value);
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set => SetProperty(ref _okButtonText, value);
        }

        public string LearnHowToGetTransferPinButtonText
        {
            get => _learnHowToGetTransferPinButtonText;
            set => SetProperty(ref _learnHowToGetTransferPinButtonText, value);
        }

        public ReactiveCommand<Unit, Unit> CustomerSupportCommand
        {
            get => _customerSupportCommand;
            private set => SetProperty(ref _customerSupportCommand, value);
        }

        public ReactiveCommand<Unit, Unit> OkButtonCommand { get; }

        public ReactiveCommand<Unit, Unit> LearnToGetTransferPinCommand { get; }

        /// <summary>
        /// Set by the host. When it is null, pressing OK only records the analytics event.
        /// </summary>
        public Action OnOkButtonPressed { get; set; }

        /// <summary>
        /// Receives the stored device when the update-carrier-info button is pressed. When it is
        /// null, the press is only tracked.
        /// </summary>
        public Action<DeviceV2> OnUpdateCarrierInfoPressed { get; set; }

        #endregion

        #region Public Methods

        public void UpdateViewModelWithNewStatus(LineActivationStatusDTO lineActivationStatus)
        {
            // CallToActivate is read from the status DTO rather than the device, and the property
            // patterns are false when either object is null. The 6P test in this expression reads
            // _device, while DeviceIn6PErrorState on the next line reads the status DTO.
            HasUnableToTransfer = _device is { ActivationType: ActivationType.PortNumber } && lineActivationStatus is { CallToActivate: false } && (!PortingErrorCodeUtil.DeviceHas6PPortingError(_device) || _activationDetails?.PortingDetails?.CarrierName?.Contains(verizon) == true);
            DeviceIn6PErrorState = (lineActivationStatus != null && PortingErrorCodeUtil.DeviceHas6PPortingError(lineActivationStatus));
            ScreenTitle = HasUnableToTransfer ? LocalizedStrings.AccountLine_UnableToTransfer : LocalizedStrings.Activation_UnableToActivateTitle;
            // Recomputed from the stored device and details, not from the status DTO, so the
            // result changes only if those objects changed.
            LineNumber = DetermineLineNumber(_device, _activationDetails);
            UnableToActivateDetails = !HasUnableToTransfer ? LocalizedStrings.Activation_UnableToActivateDetails : DeviceIn6PErrorState ? string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription6P, _device?.LineName) : string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription, _device?.LineName);

            CustomerSupportButtonText = HasUnableToTransfer ? LocalizedStrings.ActivationDashboard_UpdateCarrierInfo : string.Format(LocalizedStrings.Activation_UnableToActivateCallUs, _phoneNumberFormatProvider.Format(_configurationManager?.ActivationHelpNewPhoneNumber, false));
            // Creates a new command instance on every call, swapping between the two handlers to
            // stay in step with the button text set above.
            CustomerSupportCommand = HasUnableToTransfer ? ReactiveCommand.Create(UpdateCarrierInfoButtonPressed) : ReactiveCommand.Create(CallCustomerSupportButtonPressed);
        }

        #endregion

        void CallCustomerSupportButtonPressed()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationDashboard.NewNumberSupportCallAction);
            // Builds a tel: URI from the configured help number. A null number yields just "tel:".
            DialerHandler?.OnDial($"tel:{_configurationManager?.ActivationHelpNewPhoneNumber}");
        }

        void UpdateCarrierInfoButtonPressed()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.UpdateCarrierInfoAction);
            OnUpdateCarrierInfoPressed?.Invoke(_device);
        }

        void OkButtonPressed()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton);
            OnOkButtonPressed?.Invoke();
        }

        private void LearnHowToGetTransferPin()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.LearnHowToGetTransferPin);
            // Opens the configured account-number-and-PIN page in the native web view. The call is
            // skipped when no web handler is set.
            WebHandler?.ShowNativeWebViewController(_configurationManager?.FindYourAccountNumberAndPinUrl);
        }

        /// <summary>
        /// There are three outcomes. If the device is null, or its ActivationType is set and is not
        /// NewNumber, the result is the formatted porting number, or empty when PortTn is blank. If
        /// the device is NewNumber or has a null ActivationType, the result is its formatted
        /// LineNumber when present. Otherwise the result is the localized new-number placeholder.
        /// </summary>
        private string DetermineLineNumber(DeviceV2 deviceDetails, ActivationDetailsDTO activationDetails)
        {
            if (deviceDetails == null || (deviceDetails.ActivationType != null && deviceDetails.ActivationType != ActivationType.NewNumber))
            {
                if (!(activationDetails?.PortingDetails?.PortTn).IsNullOrWhiteSpace())
                {
                    return _phoneNumberFormatProvider.Format(activationDetails?.PortingDetails?.PortTn, false);
                }
                return string.Empty;
            }
            else if (!deviceDetails.LineNumber.IsNullOrWhiteSpace())
            {
                return _phoneNumberFormatProvider.Format(deviceDetails?.LineNumber, false);
            }
            else
            {
                return LocalizedStrings.Activation_InProgress_NewNumber;
            }
        }
    }
}
