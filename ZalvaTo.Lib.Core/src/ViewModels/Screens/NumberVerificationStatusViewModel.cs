/*
 * Shows the result of a phone number verification, either success or failure, and routes the
 * user's next step. NewInstance gets an instance from DependencyContainer, fills in the caller's
 * values, and then calls SetProperties. SetProperties picks the title, image name, header and
 * details text for the outcome and formats the phone number. The accessibility label is built
 * afterwards because it reads the header and the formatted number. OK passes the chosen carrier
 * item and carrier list to OnOkButtonPressed. Try Different Number runs the reset action and then
 * OnTryDifferentNumberPressed. The page-view analytics id depends on IsVerified.
 */
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using System;
using System.Collections.Generic;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using System.Reactive;
using ReactiveUI;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class NumberVerificationStatusViewModel : ScreenViewModel
    {
        /// <summary>
        /// resetAction and listOfCarriers are optional and stay null when left out. Every field is
        /// set before SetProperties runs, because SetProperties reads _phoneNumber.
        /// </summary>
        public static NumberVerificationStatusViewModel NewInstance(bool isVerified, DeviceV2 device, string selectedCarrierItem, string phoneNumber, Action resetAction = null, List<Carriers> listOfCarriers = null)
        {
            var viewModel = DependencyContainer.Get<NumberVerificationStatusViewModel>();

            viewModel.IsVerified = isVerified;
            viewModel._device = device;
            viewModel._phoneNumber = phoneNumber;
            viewModel._selectedCarrierItem = selectedCarrierItem;
            viewModel._resetFieldsAction = resetAction;
            viewModel._listOfCarriers = listOfCarriers;

            // Must run before the accessibility label is built, because it assigns
            // NumberVerificationStatusHeader and PhoneNumber.
            viewModel.SetProperties(isVerified);

            // For a header H and formatted number N, the label becomes "H, N", so both parts are
            // read in one announcement.
            viewModel.VerificationAccessibilityLabel = $"{viewModel.NumberVerificationStatusHeader}, {viewModel.PhoneNumber}";

            return viewModel;
        }

        private DeviceV2 _device;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        private Action _resetFieldsAction;
        private string _phoneNumber;

        public NumberVerificationStatusViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;

            OkButtonText = LocalizedStrings.Activation_VerifyPrimaryCTA;
            TryDifferentNumberButtonText= LocalizedStrings.Activation_VerifySecondaryCTA;

            OkCommand = ReactiveCommand.Create(OkButtonPressed);
            TryDifferentNumberCommand = ReactiveCommand.Create(TryDifferentNumberPressed);
        }

        /// <summary>
        /// Worked out on every read, so it follows the current IsVerified value rather than the
        /// value at construction.
        /// </summary>
        protected override string InitializedAnalyticsId => DeterminePageView();

        #region PROPERTIES

        /// <summary>
        /// Every value arrives through NewInstance and nothing is loaded asynchronously.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;
        public string NumberVerificationStatusImage { get; set; }
        public string NumberVerificationStatusHeader { get; set; }
        public string PhoneNumber { get; set; }
        public string VerificationDetailsText { get; set; }
        public string VerificationAccessibilityLabel { get; set; }

        public ReactiveCommand<Unit, Unit> OkCommand { get; set; }
        public ReactiveCommand<Unit, Unit> TryDifferentNumberCommand { get; set; }

        /// <summary>
        /// Receives the carrier item and carrier list exactly as passed to NewInstance, and either
        /// may be null.
        /// </summary>
        public Action<string, List<Carriers>> OnOkButtonPressed { get; set; }
        public Action OnTryDifferentNumberPressed { get; set; }

        private string _selectedCarrierItem;
        private List<Carriers> _listOfCarriers;

        private bool _isVerified;
        public bool IsVerified
        {
            get => _isVerified;
            set => SetProperty(ref _isVerified, value);
        }

        public string _tryDifferentNumberButtonText;
        public string TryDifferentNumberButtonText
        {
            get => _tryDifferentNumberButtonText;
            set => SetProperty(ref _tryDifferentNumberButtonText, value);
        }

        private string _okButtonText;
        public string OkButtonText
        {
            get => _okButtonText;
            set => SetProperty(ref _okButtonText, value);
        }

        #endregion

        /// <summary>
        /// Only the four display values differ between success and failure. The phone number
        /// formatting is the same for both.
        /// </summary>
        private void SetProperties(bool isVerified)
        {
            if (isVerified)
            {
                ScreenTitle = LocalizedStrings.Activation_VerifySuccessTitle;
                NumberVerificationStatusImage = "ki_checkmark_circle_f";
                NumberVerificationStatusHeader = LocalizedStrings.Activation_VerifySuccessHeader;
                VerificationDetailsText = LocalizedStrings.Activation_VerifySuccessDescription;
            }
            else
            {
                ScreenTitle = LocalizedStrings.Activation_VerifyFailedTitle;
                NumberVerificationStatusImage = "ki_caution_circle_f";
                NumberVerificationStatusHeader = LocalizedStrings.Activation_VerifyFailedHeader;
                VerificationDetailsText = LocalizedStrings.Activation_VerifyFailedDescription;
            }

            // OK to reference the _phoneNumber instead of the _device.BestNumberToContact because null/whitespace case is being handled inside this called method.
            PhoneNumber = _phoneNumberFormatProvider.Format(_phoneNumber);
        }

        #region Actions

        /// <summary>
        /// The OK action is tracked before control passes to the callback.
        /// </summary>
        private void OkButtonPressed()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericOkButton);
            OnOkButtonPressed?.Invoke(_selectedCarrierItem, _listOfCarriers);
        }

        private void TryDifferentNumberPressed()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationTryDifferentNumberAction);
            // The caller's fields are reset before the navigation callback runs, so the next
            // screen sees them cleared.
            _resetFieldsAction?.Invoke();
            OnTryDifferentNumberPressed?.Invoke();
        }

        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Unverified numbers report the unable-to-verify page view, and verified ones report the
        /// eligible-to-transfer page view.
        /// </summary>
        private string DeterminePageView()
        {
            if (!IsVerified)
            {
                return AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationUnableToVerifyTransferPageView;
            }
            return AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationEligibleToTransferPageView;
        }

        #endregion
    }
}
