/*
 * Builds the activation dashboard sub-section for one device in one of three states: activation in
 * progress, a correctable transfer error, or a non-correctable error. Each static factory resolves
 * an instance from DependencyContainer and runs the matching Setup method, which fills Title,
 * Description, button texts and commands. The factory then attaches the dialer or web handler
 * those commands use. The constructor gives every instance the same error image and secondary
 * command, while a primary command exists only in the two error states. Each command tracks an
 * analytics event and then hands off to the dialer, an in-app web view, or the
 * OnUpdateCarrierInfoButtonPressed callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using Models = ZalvaTo.Lib.Core.Models;
using ReactiveUI;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    /// <summary>
    /// ActivationDashboardSubSectionViewModel.cs
    /// </summary>
    public class ActivationDashboardSubSectionViewModel : BaseViewModel
    {
        #region Member Variables

        /// <summary>
        /// Set only by SetupCorrectableErrorState, and passed back through
        /// OnUpdateCarrierInfoButtonPressed when the update-carrier-info command runs.
        /// </summary>
        private Models.DeviceV2 _device;

        /// <summary>
        /// Read from configuration once per instance. It is shown formatted in the non-correctable
        /// button label and used raw in the tel: URI that CustomerSupport dials.
        /// </summary>
        private readonly string _servicesPhoneNumber = DependencyContainer.Get<IConfigurationManager>().ActivationHelpNewPhoneNumber;
        private readonly string _learnHowToGetTransferPinUrl = DependencyContainer.Get<IConfigurationManager>().FindYourAccountNumberAndPinUrl;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider = DependencyContainer.Get<IPhoneNumberFormatProvider>();
        #endregion

        #region Public Methods

        public ActivationDashboardSubSectionViewModel()
        {
            ErrorImageName = "ki_caution_circle_f";

            // Created for every state, so the secondary command exists even where
            // SecondaryButtonText stays null. It reaches the web view only when WebHandler has
            // been assigned.
            SecondaryButtonCommand = ReactiveCommand.Create(LearnHowToGetTransferPin);
        }

        /// <summary>
        /// Only the in-progress texts are filled in and no primary command or button text is set,
        /// so PrimaryButtonCommand stays null for this state.
        /// </summary>
        public static ActivationDashboardSubSectionViewModel NewInProgressState(Models.DeviceV2 device, IDialerHandler dialerHandler)
        {
            var viewModel = DependencyContainer.Get<ActivationDashboardSubSectionViewModel>();

            viewModel.SetupInProgressState();
            viewModel.DialerHandler = dialerHandler;

            return viewModel;
        }

        public static ActivationDashboardSubSectionViewModel NewCorrectableErrorState(Models.DeviceV2 device, IDialerHandler dialerHandler, IWebHandler webHandler)
        {
            var viewModel = DependencyContainer.Get<ActivationDashboardSubSectionViewModel>();

            // Setup runs before the handlers are assigned. This works because the commands read
            // DialerHandler and WebHandler when they execute, not when they are created.
            viewModel.SetupCorrectableErrorState(device);
            viewModel.DialerHandler = dialerHandler;
            viewModel.WebHandler = webHandler;

            return viewModel;
        }

        public static ActivationDashboardSubSectionViewModel NewNonCorrectableErrorState(Models.DeviceV2 device, IDialerHandler dialerHandler)
        {
            var viewModel = DependencyContainer.Get<ActivationDashboardSubSectionViewModel>();

            viewModel.SetupNonCorrectableErrorState(device);
            viewModel.DialerHandler = dialerHandler;

            return viewModel;
        }

        #endregion

        #region Private Methods

        private void SetupInProgressState()
        {
            Title = LocalizedStrings.ActivationDashboard_ActivationInProgress;
            Description = LocalizedStrings.ActivationDashboard_PendingInProgressDescription;
            DeviceInErrorState = false;
        }

        private void SetupCorrectableErrorState(Models.DeviceV2 device)
        {
            _device = device;

            DeviceInErrorState = true;

            // This flag picks which of the two carrier-info descriptions is formatted below.
            DeviceIn6PErrorState = PortingErrorCodeUtil.DeviceHas6PPortingError(device);

            Title = LocalizedStrings.ActivationDashboard_UnableToTransfer;

            // A null device gives a null LineName, which string.Format renders as empty text
            // rather than throwing.
            Description = DeviceIn6PErrorState ?
                string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription6P, device?.LineName) :
                string.Format(LocalizedStrings.ActivationDashboard_PleaseUpdateCarrierInfoDescription, device?.LineName);

            PrimaryButtonText = LocalizedStrings.ActivationDashboard_UpdateCarrierInfo;
            SecondaryButtonText = LocalizedStrings.ActivationDashboard_LearnHowToGetATransferPin;

            PrimaryButtonCommand = ReactiveCommand.Create(FixCarrierInfoForPorting);
        }

        private void SetupNonCorrectableErrorState(Models.DeviceV2 device)
        {
            Title = LocalizedStrings.ActivationDashboard_UnableToActive;
            
            Description = string.Format(LocalizedStrings.ActivationDashboard_ErrorDescription, device?.LineName);

            DeviceInErrorState = true;

            // The label shows the services number after it passes through the phone number
            // formatter, while CustomerSupport dials the unformatted value.
            PrimaryButtonText = string.Format(LocalizedStrings.AccountLine_UnableToActivateNumber, _phoneNumberFormatProvider.Format(_servicesPhoneNumber, false));

            PrimaryButtonCommand = ReactiveCommand.Create(CustomerSupport);
        }

        private void CustomerSupport()
        {
            AnalyticsManager?.Track(
                AnalyticsEvents.Activation.ActivationDashboard.NewNumberSupportCallAction,
                null);

            // Both calls use null-conditional access, so with no analytics manager or dialer
            // handler the command does nothing instead of throwing.
            DialerHandler?.OnDial($"tel:{_servicesPhoneNumber}");
        }

        private void FixCarrierInfoForPorting()
        {
            AnalyticsManager?.Track(
                AnalyticsEvents.Activation.UpdateCarrierInfoAction,
                null);

            OnUpdateCarrierInfoButtonPressed?.Invoke(_device);
        }

        private void LearnHowToGetTransferPin()
        {
            AnalyticsManager?.Track(AnalyticsEvents.Activation.LearnHowToGetTransferPin, null);
            WebHandler?.ShowNativeWebViewController(_learnHowToGetTransferPinUrl);
        }

        #endregion

        #region Interface Properties

        /// <summary>
        /// Set by whoever consumes this view model. If it is left null, the update-carrier-info
        /// command only tracks analytics.
        /// </summary>
        public Action<Models.DeviceV2> OnUpdateCarrierInfoButtonPressed { get; set; }

        public bool DeviceInErrorState { get; private set; }

        /// <summary>
        /// True only in the correctable error state, and only when
        /// PortingErrorCodeUtil.DeviceHas6PPortingError returns true for the device.
        /// </summary>
        public bool DeviceIn6PErrorState { get; private set; }

        public string ErrorImageName { get; private set; }

        public string Title { get; private set; }

        public string Description { get; private set; }

        public string PrimaryButtonText { get; private set; }

        public string SecondaryButtonText { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> PrimaryButtonCommand { get; private set; }

        public ReactiveCommand<System.Reactive.Unit, System.Reactive.Unit> SecondaryButtonCommand { get; private set; }



        #endregion
    }
}
