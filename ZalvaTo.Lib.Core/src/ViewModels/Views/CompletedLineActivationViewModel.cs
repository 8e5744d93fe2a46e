/*
 * Builds the confirmation screen shown after a line activation. The constructor picks a formatted
 * phone number from either the device or its porting details and chooses the matching description
 * text. It also wires an OK command that records an analytics event and asks the customer service
 * whether any devices are still waiting for activation. The command stores that answer in
 * HasMoreDevicesToActivate and then calls OnOkButtonPressed. Because the flag is written just
 * before the callback runs, the callback can read it.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class CompletedLineActivationViewModel : BaseViewModel
    {
        #region Variables

        private readonly ICustomerService _customerService;
        /// <summary>
        /// Field initializers run before the constructor body, so this provider is already resolved
        /// when the constructor calls DetermineLineNumber.
        /// </summary>
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider
            = DependencyContainer.Get<IPhoneNumberFormatProvider>();
        private static readonly string TAG = typeof(CompletedLineActivationViewModel).Name;

        #endregion

        #region Lifecycle

        public CompletedLineActivationViewModel(DeviceV2 deviceDetails,
                                                        ActivationDetailsDTO activationDetails,
                                                        ICustomerService customerService,
                                                        IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _customerService = customerService;
            ImageUrl = "activation_complete";
            LineName = deviceDetails.LineName;
            LineNumber = DetermineLineNumber(deviceDetails, activationDetails);
            // True only when DetermineLineNumber returned non-blank text; it selects which of the
            // two description strings is shown.
            HasLineNumber = !string.IsNullOrWhiteSpace(LineNumber);

            Description = HasLineNumber ?
                                LocalizedStrings.Activation_Complete_HasNumber_Description :
                                LocalizedStrings.Activation_Complete_NoNumber_Description;

            OkButtonText = LocalizedStrings.Alert_Ok;

            // The command runs OkButtonPressed asynchronously, and any exception it raises goes to
            // ThrownExceptions rather than to the caller.
            OkButtonCommand = ReactiveCommand.CreateFromTask(OkButtonPressed);

            // Failures from the device lookup are logged and OnOkButtonPressed is still invoked,
            // so the user can proceed when that call throws.
            OkButtonCommand.ThrownExceptions
                .Subscribe(ex =>
                {
                    // On failure HasMoreDevicesToActivate keeps its previous value, which is false
                    // unless an earlier press set it, so the callback sees no further devices.
                    Logger.Error(TAG, $"OkButtonPressed() Failed: ", ex);
                    OnOkButtonPressed?.Invoke();
                });
        }

        #endregion

        #region Properties

        public string ImageUrl
        {
            get; set;
        }

        public string LineName
        {
            get; set;
        }

        public string LineNumber
        {
            get; set;
        }

        public bool HasLineNumber
        {
            get; set;
        }

        public string Description
        {
            get; set;
        }

        public string OkButtonText
        {
            get; set;
        }

        public bool HasMoreDevicesToActivate
        {
            get; set;
        }

        public ReactiveCommand<Unit, Unit> OkButtonCommand
        {
            get;
        }

        public Action OnOkButtonPressed
        {
            get; set;
        }

        #endregion

        #region Methods

        private async Task OkButtonPressed()
        {
            AnalyticsManager?.Track(
                AnalyticsConstantsFile
                .AnalyticsEvents
                .CommonActions
                .GenericOkButton);

            // A result with Count 0 gives false and one or more entries gives true; a null result
            // would throw here and be handled by ThrownExceptions.
            var availableDevices = await _customerService.GetDevicesForActivation(false, null, false);
            HasMoreDevicesToActivate = availableDevices.Count > 0;
            OnOkButtonPressed?.Invoke();
        }

        /// <summary>
        /// For a device whose activation type is unset or NewNumber, the device's own line number
        /// is used; otherwise, including a null device, the porting PortTn is used. Either one goes
        /// through the format provider, and a blank source gives an empty string. Example:
        /// NewNumber with a blank LineNumber returns empty even when a port number exists.
        /// </summary>
        private string DetermineLineNumber(DeviceV2 deviceDetails,
                                                    ActivationDetailsDTO activationDetails)
        {
            if (deviceDetails != null &&
                (deviceDetails?.ActivationType == null ||
                 deviceDetails?.ActivationType == ActivationType.NewNumber))
            {
                if (!deviceDetails.LineNumber.IsNullOrWhiteSpace())
                {
                    return _phoneNumberFormatProvider.Format(deviceDetails?.LineNumber);
                }

                return string.Empty;
            }

            if (!activationDetails.PortingDetails.PortTn.IsNullOrWhiteSpace())
            {
                //Handle device with valid port number.
                return _phoneNumberFormatProvider
                                .Format(activationDetails?.PortingDetails?.PortTn);
            }

            return string.Empty;
        }

        #endregion
    }
}
