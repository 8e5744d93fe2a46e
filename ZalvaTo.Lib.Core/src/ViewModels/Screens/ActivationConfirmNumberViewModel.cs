/*
 * A modal that asks the user to confirm the number being ported before activation. NewInstance
 * supplies all of its data up front: it stores the device and activation details and formats the
 * port number for display. The confirm and edit commands each record an analytics event and pass
 * the stored data to a callback set by the owner. Closing records a cancel event and calls
 * OnDismiss, while SaveValidate always reports false.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ActivationConfirmNumberViewModel : ScreenViewModel, IModalViewModel
    {
        DeviceV2 _device;
        ActivationDetailsDTO _activationDetails;
        private readonly IPhoneNumberFormatProvider _phoneNumberFormatProvider;
        public ActivationConfirmNumberViewModel(IPhoneNumberFormatProvider phoneNumberFormatProvider)
        {
            _phoneNumberFormatProvider = phoneNumberFormatProvider;

            ScreenTitle = LocalizedStrings.Activation_ConfirmNumberTitle;
            ConfirmNumberButtonText = LocalizedStrings.Activation_ConfirmNumberTitle;
            EditNumberButtonText = LocalizedStrings.Activation_EditNumberButton;
            ConfirmNumberDescriptionText = LocalizedStrings.Activation_ConfirmNumberDescription;

            // The commands wrap the synchronous handlers, so invoking them only tracks the event
            // and calls the matching callback.
            EditNumberCommand = ReactiveCommand.Create(OnEditNumber);
            ConfirmNumberCommand = ReactiveCommand.Create(OnConfirmNumber);
        }

        public static ActivationConfirmNumberViewModel NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            var viewModel = DependencyContainer.Get<ActivationConfirmNumberViewModel>();
            // These fields are only assigned here, so an instance resolved without NewInstance
            // passes nulls to the edit and confirm callbacks.
            viewModel._device = device;
            viewModel._activationDetails = activationDetails;
            viewModel.LineName = device?.LineName;
            // The port number comes from the porting details, and any null along the chain passes
            // null to the formatter.
            viewModel.LineNumber = viewModel._phoneNumberFormatProvider.Format(activationDetails?.PortingDetails?.PortTn);
            return viewModel;
        }

        /// <summary>
        /// Reports that the screen has no separate load step, because NewInstance has already
        /// supplied its data.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;

        protected override string InitializedAnalyticsId => AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationConfirmNumberPageView;

        public string ConfirmNumberDescriptionText { get; set; }

        public string LineName { get; set; }

        public string LineNumber { get; set; }

        public string ConfirmNumberButtonText { get; set; }

        public string EditNumberButtonText { get; set; }

        public ReactiveCommand<Unit, Unit> EditNumberCommand { get; private set; }
        public ReactiveCommand<Unit, Unit> ConfirmNumberCommand { get; private set; }

        public Action<DeviceV2> ConfirmNumber { get; set; }

        public Action<DeviceV2, ActivationDetailsDTO> EditNumber { get; set; }

        public Action OnDismiss { get; set; }

        private void OnEditNumber()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationEditNumberAction);
            // Edit receives both the device and the activation details so the next screen can
            // change the number, while confirm needs only the device.
            EditNumber?.Invoke(_device, _activationDetails);
        }

        private void OnConfirmNumber()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.Activation.ActivationConfirmNumberAction);
            ConfirmNumber?.Invoke(_device);
        }

        private void OnClose()
        {
            AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.CommonActions.GenericCancelAction);
            OnDismiss?.Invoke();
        }

        public bool HasRightCTA => false;
        public Action OnCloseDismissed { get; }
        public Action OnSaveDismissed { get; }
        /// <summary>
        /// Always false, since this modal has no save action and HasRightCTA is also false.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        /// <summary>
        /// Closing is always allowed, after the cancel event is tracked and OnDismiss is called.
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
    }
}
