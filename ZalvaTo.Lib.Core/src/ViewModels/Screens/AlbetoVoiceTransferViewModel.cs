/*
 * Backs a modal that asks the user to confirm transferring a number to a line, showing the line
 * name and formatted porting number and offering confirm, edit or get-a-new-number choices.
 * Instances come from NewInstance, which resolves one from the container, stores the device and
 * activation details and only then builds texts and commands. Confirm and edit hand control back
 * to the host through the ConfirmAndContinue and EditNumber actions. Getting a new number opens a
 * modal whose callback switches the activation type, updates the line through the activation
 * service and refreshes cached line status. Closing tracks a cancel event and invokes OnDismiss.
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
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class AlbetoVoiceTransferViewModel : ScreenViewModel, IModalViewModel
    {
        /// <summary>
        /// Resolved from the container when the field initializes, not passed in through the
        /// constructor.
        /// </summary>
        private readonly IActivationService _activationService = DependencyContainer.Get<IActivationService>();
        private DeviceV2 _device = null;
        private ActivationDetailsDTO _activationDetails = null;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider = null;
        private static readonly string TAG = typeof(AlbetoVoiceTransferViewModel).Name;
        /// <summary>
        /// Sent as the second argument of ConfirmAndContinue when the user confirms.
        /// </summary>
        private const string AlbetoVoiceType = "Albeto Voice";

        /// <summary>
        /// Only the formatter is set here; device, activation details, texts and commands stay null
        /// until NewInstance fills them.
        /// </summary>
        public AlbetoVoiceTransferViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider) : base()
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;
            ScreenTitle = LocalizedStrings.Activation_ConfirmTransferTitle;
        }

        public static AlbetoVoiceTransferViewModel NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            AlbetoVoiceTransferViewModel viewModel = DependencyContainer.Get<AlbetoVoiceTransferViewModel>();
            viewModel._activationDetails = activationDetails;
            viewModel._device = device;
            // Must run after the two assignments above, because InitializeProperties reads _device
            // and _activationDetails.
            viewModel.InitializeProperties();
            return viewModel;
        }

        private void InitializeProperties()
        {
            LineName = _device?.LineName;
            // Null-conditional chain: missing activation or porting details pass null to the
            // formatter instead of throwing here.
            LineNumber = _phoneNumberFormatProvider.Format(_activationDetails?.PortingDetails?.PortTn);
            ConfirmDescription = LocalizedStrings.Activation_ConfirmTransferDescription;
            ConfirmAndContinueButtonText = LocalizedStrings.Activation_ConfirmAndContinueButton;
            EditNumberButtonText = LocalizedStrings.Activation_EditNumberButton;
            GetNewNumberButtonText = LocalizedStrings.Activation_GetNewNumber;

            // The commands exist only after this runs, so a view bound before NewInstance finishes
            // sees null commands.
            ConfirmAndContinueCommand = ReactiveCommand.Create(OnConfirmNumber);
            EditNumberCommand = ReactiveCommand.Create(OnEditNumber);
            GetNewNumberCommand = ReactiveCommand.Create(OnGetNewNumber);
        }

        #region Bindable Properties

        public string LineName { get; set; }

        public string LineNumber { get; set; }

        public string ConfirmDescription { get; set; }

        public string ConfirmAndContinueButtonText { get; set; }

        public string EditNumberButtonText { get; set; }

        public string GetNewNumberButtonText { get; set; }

        /// <summary>
        /// Invoked both after a successful new-number update and when the modal is closed.
        /// </summary>
        public Action OnDismiss { get; set; }

        #endregion

        #region Bindable Commands

        public ReactiveCommand<Unit, Unit> ConfirmAndContinueCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> EditNumberCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> GetNewNumberCommand { get; private set; }

        #endregion

        #region Bindable Actions

        /// <summary>
        /// Receives the current device and the AlbetoVoiceType string.
        /// </summary>
        public Action<DeviceV2, string> ConfirmAndContinue { get; set; }
        /// <summary>
        /// Receives the device and the same activation details object NewInstance stored.
        /// </summary>
        public Action<DeviceV2, ActivationDetailsDTO> EditNumber { get; set; }

        #endregion

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.Activation.AlbetoVoiceConfirmScreen.AlbetoVoiceConfirmScreenPageView;

        /// <summary>
        /// Returns true; every value this screen shows is assigned in NewInstance.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;

        private void OnConfirmNumber()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.ContinueButtonAction);
            ConfirmAndContinue?.Invoke(_device, AlbetoVoiceType);
        }

        private void OnEditNumber()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.AlbetoVoiceConfirmScreen.AlbetoVoiceConfirmScreenEditNumberButtonAction);
            EditNumber?.Invoke(_device, _activationDetails);
        }

        private void OnGetNewNumber()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.AlbetoVoiceConfirmScreen.AlbetoVoiceConfirmScreenGetANewNumberButtonAction);

            string modalName = AnalyticsConstantsFile.AnalyticsEvents.Activation.GetANewNumberModalView;

            // OnGetANewNumber is handed to the modal as its callback, so the line update is not
            // started here but left to that modal.
            AlertHandler?.DisplayAlert(AnalyticsManager, modalName, AlertUtil.CreateGetANewNumberModal(OnGetANewNumber, AnalyticsManager));
        }

        private void OnClose()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction);
            OnDismiss?.Invoke();
        }

        /// <summary>
        /// Sets the type before SetupActivationBody reads it, so the request carries NewNumber with
        /// no porting details. The cache refresh and OnDismiss run only after the update returns.
        /// On any exception the message is logged, a generic error alert is shown and the screen
        /// stays open.
        /// </summary>
        private async Task OnGetANewNumber()
        {
            try
            {
                // Changes the shared DTO from NewInstance, and the change stays even if the update
                // below throws.
                _activationDetails.Type = ActivationType.NewNumber;
                await _activationService.UpdateActivationLine(_device.LineId, SetupActivationBody());
                TriggerCacheRefresh(CacheRefreshType.LineActivationStatusChange);
                OnDismiss?.Invoke();
            }
            catch (Exception ex)
            {
                var alertOptions = AlertUtil.CreateGenericErrorAlertOptions(AnalyticsManager);
                // Extra analytics data for the error modal, keyed by modal name with the alert's
                // title as value.
                var additionalDataValues = new System.Collections.Generic.Dictionary<string, object>(){{ AnalyticsConstants.Variables.Common.ModalName, alertOptions.Title }};

                Logger.Error(TAG, "OnGetANewNumber failed - Exception: ", ex.Message.ToString());
                AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsConstantsFile.AnalyticsEvents.Modals.UnknownErrorModal, alertOptions, additionalDataValues, true);
            }
        }

        public bool HasRightCTA => false;

        public Action OnCloseDismissed { get; }
        public Action OnSaveDismissed { get; }

        /// <summary>
        /// Returns false; this modal has no save action, matching HasRightCTA being false.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Tracks the cancel event and calls OnDismiss via OnClose, then returns true so the close
        /// goes ahead.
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

        /// <summary>
        /// Porting details are copied only when the type is PortNumber; after OnGetANewNumber the
        /// type is NewNumber, so the body holds just the type.
        /// </summary>
        private ActivationBody SetupActivationBody()
        {
            ActivationBody activationBody;

            if (_activationDetails.Type == ActivationType.PortNumber)
            {
                activationBody = new ActivationBody()
                {
                    Type = _activationDetails.Type,
                    PortingDetails = _activationDetails.PortingDetails
                };
            }
            else
            {
                activationBody = new ActivationBody()
                {
                    Type = _activationDetails.Type
                };
            }

            return activationBody;
        }
    }
}
