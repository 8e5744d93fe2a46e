using System;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ReactiveUI;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// Transfer In Progress Landline Activation View Model.
    /// </summary>
    public class TransferInProgressLandlineActivationViewModel : BaseViewModel
    {
        private static readonly string TAG = typeof(TransferInProgressLandlineActivationViewModel).Name;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TransferInProgressLandlineActivationViewModel"/> class.
        /// </summary>
        public TransferInProgressLandlineActivationViewModel(DeviceV2 deviceDetails, ActivationDetailsDTO activationDetails)
        {
            ImageUrl = "activation_in_progress";
            // Unlike the line-number logic, this dereferences deviceDetails directly, so the
            // constructor throws on a null device.
            LineName = deviceDetails.LineName;
            LineNumber = DetermineLineNumber(deviceDetails, activationDetails);
            Description = LocalizedStrings.Activation_TransferInProgressLandline_Description;
            OkButtonText = LocalizedStrings.Alert_Ok;
            OkButtonCommand = ReactiveCommand.Create(OkButtonPressed);
        }

        /// <summary>
        /// Gets or sets the Line Icon image on the top.
        /// </summary>
        public string ImageUrl { get; set; }

        /// <summary>
        /// Gets or sets the Line Label or Line Name.
        /// </summary>
        public string LineName { get; set; }

        /// <summary>
        /// Gets or sets the Line Number.
        /// </summary>
        public string LineNumber { get; set; }

        /// <summary>
        /// Gets or sets the description below the line information.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Gets or sets the Ok button text.
        /// </summary>
        public string OkButtonText { get; set; }

        /// <summary>
        /// Gets the ok button command.
        /// </summary>
        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> OkButtonCommand { get; }

        /// <summary>
        /// Gets or sets the on ok button pressed.
        /// </summary>
        public Action OnOkButtonPressed { get; set; }

        private void OkButtonPressed()
        {
            // Tracking is skipped when no analytics manager is present; the callback still runs.
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton);

            // The view decides what OK does; with no handler set, pressing OK only records the
            // analytics event.
            OnOkButtonPressed?.Invoke();
        }

        /// <summary>
        /// The device's own number wins when the activation type is unset or NewNumber; otherwise
        /// the ported number from the activation details is shown.
        /// </summary>
        private string DetermineLineNumber(DeviceV2 deviceDetails, ActivationDetailsDTO activationDetails)
        {
            // A null deviceDetails falls through to the porting branch, so activationDetails and
            // its PortingDetails must then be non-null or this throws.
            if (deviceDetails != null && (deviceDetails?.ActivationType == null || deviceDetails.ActivationType == ActivationType.NewNumber))
            {
                if (!deviceDetails.LineNumber.IsNullOrWhiteSpace())
                {
                    return _phoneNumberFormatProvider.Format(deviceDetails?.LineNumber);
                }

                // A new-number activation with no number yet shows a localized placeholder text
                // instead of an empty label.
                return LocalizedStrings.Activation_InProgress_NewNumber;
            }

            // PortingDetails is dereferenced here without a null check, so a null
            // activationDetails or PortingDetails throws at this point, before the
            // null-conditional call below.
            if (!activationDetails.PortingDetails.PortTn.IsNullOrWhiteSpace())
            {
                return _phoneNumberFormatProvider.Format(activationDetails?.PortingDetails?.PortTn);
            }

            // Empty rather than null, so the bound label renders blank when neither number is
            // known.
            return string.Empty;
        }
    }
}
