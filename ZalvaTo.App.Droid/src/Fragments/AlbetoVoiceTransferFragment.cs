/*
 * Shows a modal screen with a line name, a line number, a description and three buttons, all
 * driven by AlbetoVoiceTransferViewModel. NewInstance stores the device and activation details in
 * the fragment's argument Bundle. RetrieveArguments reads them back into fields, and
 * CreateViewModel builds the view model from those fields. SetupBindings copies view model text
 * into the views and ties its commands to the buttons. SetupActions hands the view model the
 * navigation delegates it calls to leave this screen.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Fragments
{
    public class AlbetoVoiceTransferFragment : ModalFragment<AlbetoVoiceTransferViewModel>
    {
        /// <summary>
        /// Set only by RetrieveArguments; CreateViewModel and NavigateBackOneScreen read them, so
        /// they are null until the arguments have been read.
        /// </summary>
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;

        private BodyTextView _transferLineName;
        private Title3TextView _transferLineNumber;
        private BodyTextView _transferDescription;
        private ZalvaTo.App.Droid.Components.Buttons.SMAPrimaryButton _confirmContinueButton;
        private ZalvaTo.App.Droid.Components.Buttons.SMASecondaryButton _transferEditNumberButton;
        private ZalvaTo.App.Droid.Components.Buttons.SMABorderlessButton _transferNewNumberButton;

        /// <summary>
        /// The Bundle keys used here must match the ones in RetrieveArguments exactly, or GetArg
        /// finds nothing under the key it asks for.
        /// </summary>
        public static AlbetoVoiceTransferFragment NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            Bundle args = new Bundle();
            args.PutArg("_device", device);
            args.PutArg("_activationDetails", activationDetails);

            return new AlbetoVoiceTransferFragment() { Arguments = args };
        }

        /// <summary>
        /// Depends on RetrieveArguments having run first, since it passes the two fields straight
        /// to the view model.
        /// </summary>
        protected override AlbetoVoiceTransferViewModel CreateViewModel()
        {
            return AlbetoVoiceTransferViewModel.NewInstance(_device, _activationDetails);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _device = Arguments.GetArg<DeviceV2>("_device");
            _activationDetails = Arguments.GetArg<ActivationDetailsDTO>("_activationDetails");
        }

        protected override int FragmentLayout => Resource.Layout.albeto_voice_transfer;

        protected override bool DisplaysUpArrow => true;

        /// <summary>
        /// Each FindView call fills its field by ref from the layout id, so every id must exist in
        /// albeto_voice_transfer.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _transferLineName, Resource.Id.transfer_line_name);
            view.FindView(ref _transferLineNumber, Resource.Id.transfer_line_number);
            view.FindView(ref _transferDescription, Resource.Id.transfer_description);
            view.FindView(ref _confirmContinueButton, Resource.Id.confirm_continue_button);
            view.FindView(ref _transferEditNumberButton, Resource.Id.transfer_edit_number_button);
            view.FindView(ref _transferNewNumberButton, Resource.Id.transfer_new_number_button);
        }

        /// <summary>
        /// The bindings are one-way, so button and label text follow the view model and nothing
        /// typed or set on the views flows back.
        /// </summary>
        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._transferLineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._transferLineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.ConfirmDescription, v => v._transferDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.ConfirmAndContinueButtonText, v => v._confirmContinueButton.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNumberButtonText, v => v._transferEditNumberButton.Text);
            this.OneWayBind(ViewModel, vm => vm.GetNewNumberButtonText, v => v._transferNewNumberButton.Text);
            // Clicking a button runs its command, and each command's ability to execute governs
            // that button.
            this.BindCommand(ViewModel, vm => vm.ConfirmAndContinueCommand, v => v._confirmContinueButton);
            this.BindCommand(ViewModel, vm => vm.EditNumberCommand, v => v._transferEditNumberButton);
            this.BindCommand(ViewModel, vm => vm.GetNewNumberCommand, v => v._transferNewNumberButton);
        }

        /// <summary>
        /// Puts the navigation delegates on the view model, so the view model decides when to
        /// navigate and the fragment decides where.
        /// </summary>
        protected override void SetupActions()
        {
            base.SetupActions();
            ViewModel.ConfirmAndContinue = NavigateToPortNumberScreen;
            ViewModel.EditNumber = NavigateToEditNumberScreen;
            ViewModel.OnDismiss = NavigateBackOneScreen;
        }

        private void NavigateToPortNumberScreen(DeviceV2 device, string carrierType)
        {
            // The view model supplies the carrier type and device, and the last intent argument is
            // left null.
            StartActivity(PortTransferNumberFormActivity.NewIntent(Activity, carrierType, device, null));
        }

        private void NavigateToEditNumberScreen(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            // The final true is passed to KeepOrEditNumberActivity along with the device and
            // activation details.
            StartActivity(KeepOrEditNumberActivity.NewIntent(Activity, device, activationDetails, true));
        }

        /// <summary>
        /// Uses the _device field from the arguments rather than a value from the view model.
        /// </summary>
        private void NavigateBackOneScreen()
        {
            var intent = StartActivationActivity.NewIntent(Context, _device, false);
            // ClearTop closes any screens above an existing StartActivationActivity instead of
            // stacking a new copy on top.
            intent.SetFlags(ActivityFlags.ClearTop);                    // Clear out screens on top of this
            Context.StartActivity(intent);
        }
    }
}
