/*
 * Backs the screen shown while a line activation is still running. The constructor fills the line
 * name, line number, timeframe text and OK text, and builds a nested DeviceActivationInfoViewModel
 * from the same device. The OK command records an analytics event and then invokes the callback
 * passed in at construction. There is no update method, so every value is fixed once the
 * constructor finishes.
 */
using System;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;


namespace ZalvaTo.Lib.Core.ViewModels.Views
{
	public class InProgressLineActivationViewModel : BaseViewModel
    {
        #region Variables

        /// <summary>
        /// Caller-supplied callback run after the OK press is tracked; null is tolerated.
        /// </summary>
        readonly Action _onOkButtonPressed;

        string _lineName, _lineNumber, _activationTimeFrameDetails, _okButtonText;

        DeviceActivationInfoViewModel _deviceActivationInfoViewModel;

        /// <summary>
        /// Initialized at declaration, so it is ready before the constructor body calls
        /// DetermineLineNumber.
        /// </summary>
        readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();

        #endregion

        #region Constructor

        public InProgressLineActivationViewModel(Action onOkButtonPressed, DeviceV2 deviceDetails, ActivationDetailsDTO activationDetails)
        {
            _onOkButtonPressed = onOkButtonPressed;

            DeviceActivationInfoViewModel = new DeviceActivationInfoViewModel(deviceDetails);

            // Requires a non-null device, because LineName is read here without a null check.
            LineName = deviceDetails.LineName;
            LineNumber = DetermineLineNumber(deviceDetails, activationDetails);
            ActivationTimeFrameDetails = LocalizedStrings.Activation_InProgress_ItMayTakeAFewMinutesDetails;
            OkButtonText = LocalizedStrings.Alert_Ok;

            OkButtonCommand = ReactiveCommand.Create(OkButtonPressed);
        }

        #endregion

        #region Properties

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

        public string ActivationTimeFrameDetails
        {
            get => _activationTimeFrameDetails;
            set => SetProperty(ref _activationTimeFrameDetails, value);
        }

        public string OkButtonText
        {
            get => _okButtonText;
            set => SetProperty(ref _okButtonText, value);
        }

        public DeviceActivationInfoViewModel DeviceActivationInfoViewModel
        {
            get => _deviceActivationInfoViewModel;
            set => SetProperty(ref _deviceActivationInfoViewModel, value);
        }

        public ReactiveCommand<Unit, Unit> OkButtonCommand { get; }

        #endregion

        #region Private methods

        void OkButtonPressed()
        {
            AnalyticsManager?.Track(Resources.AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton);
            _onOkButtonPressed?.Invoke();
        }

        /// <summary>
        /// The rules match the error screen: a ported or other non-NewNumber device shows the
        /// formatted PortTn or an empty string. A NewNumber device, or one with no ActivationType,
        /// shows its formatted LineNumber, or the new-number placeholder when that is blank.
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
        #endregion
    }
}
