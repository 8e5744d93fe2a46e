/*
 * Shows a modal screen where the user checks a device's line name and number and chooses to
 * confirm it or edit it. The device and activation details travel in the fragment's argument
 * Bundle: NewInstance stores them, RetrieveArguments reads them into fields, and CreateViewModel
 * hands those fields to the view model. FindViews fills the view fields that SetupBindings then
 * binds to view-model text and commands. SetupActions gives the view model two navigation
 * callbacks, so the view model decides when to move on and the fragment decides which activity
 * opens.
 */
namespace ZalvaTo.App.Droid.Fragments
{
    using Activities;
    using Android.OS;
    using Android.Views;
    using Components.Buttons;
    using Extensions;
    using Lib.Core.DTOs;
    using Lib.Core.Models;
    using Lib.Core.ViewModels.Screens;
    using ReactiveUI;

    /// <summary>
    /// Defines the <see cref="ActivationConfirmNumberFragment" />.
    /// </summary>
    public class ActivationConfirmNumberFragment : ModalFragment<ActivationConfirmNumberViewModel>
    {
        /// <summary>
        /// These two fields are filled only from Arguments in RetrieveArguments and stay null until
        /// it runs.
        /// </summary>
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;
        private BodyTextView _lineName;
        private Title3TextView _lineNumber;
        private SMAPrimaryButton _confirmNumberButton;
        private SMASecondaryButton _editNumberButton;
        private BodyTextView _confirmNumberInstructions;

        /// <summary>
        /// The NewInstance.
        /// </summary>
        /// <param name="device">The device<see cref="DeviceV2"/>.</param>
        /// <param name="activationDetails">The activationDetails<see cref="ActivationDetailsDTO"/>.</param>
        /// <returns>The <see cref="ActivationConfirmNumberFragment"/>.</returns>
        public static ActivationConfirmNumberFragment NewInstance(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            // Each key is the nameof the matching field, so the writes here and the reads in
            // RetrieveArguments stay paired; renaming a field changes both keys together.
            Bundle args = new Bundle();
            args.PutArg(nameof(_device), device);
            args.PutArg(nameof(_activationDetails), activationDetails);
            return new ActivationConfirmNumberFragment { Arguments = args };
        }

        /// <summary>
        /// The CreateViewModel.
        /// </summary>
        /// <returns>The <see cref="ActivationConfirmNumberViewModel"/>.</returns>
        protected override ActivationConfirmNumberViewModel CreateViewModel()
        {
            // This reads the fields set by RetrieveArguments, so it relies on that method having
            // run first; otherwise both values passed would be null.
            return ActivationConfirmNumberViewModel.NewInstance(_device, _activationDetails);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            // The generic type given here has to match what NewInstance stored under the same key.
            _device = Arguments.GetArg<DeviceV2>(nameof(_device));
            _activationDetails = Arguments.GetArg<ActivationDetailsDTO>(nameof(_activationDetails));
        }

        protected override int FragmentLayout => Resource.Layout.fragment_activation_confirm_number;

        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each call writes the found view into the field passed by ref, so these fields are
            // usable only after FindViews has run.
            view.FindView<BodyTextView>(ref _lineName, Resource.Id.fragment_button_and_body_primary);
            view.FindView<Title3TextView>(ref _lineNumber, Resource.Id.fragment_button_and_body_phone_number);
            view.FindView<SMAPrimaryButton>(ref _confirmNumberButton, Resource.Id.activationconfirmnumber_button_confirm);
            view.FindView<SMASecondaryButton>(ref _editNumberButton, Resource.Id.activationconfirmnumber_button_edit);
            view.FindView<BodyTextView>(ref _confirmNumberInstructions, Resource.Id.activationconfirmnumber_text_verification);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // These bindings are one-way: text flows from the view model to the views, and nothing
            // typed in the view is written back.
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._lineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._lineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.ConfirmNumberDescriptionText, v => v._confirmNumberInstructions.Text);
            this.OneWayBind(ViewModel, vm => vm.ConfirmNumberButtonText, v => v._confirmNumberButton.Text);
            this.OneWayBind(ViewModel, vm => vm.EditNumberButtonText, v => v._editNumberButton.Text);

            // Each button's click runs the matching view-model command.
            this.BindCommand(ViewModel, vm => vm.ConfirmNumberCommand, v => v._confirmNumberButton);
            this.BindCommand(ViewModel, vm => vm.EditNumberCommand, v => v._editNumberButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // The view model invokes these delegates with the data it holds, so the navigation
            // targets can change here without touching the view model.
            ViewModel.EditNumber = NavigateToEditNumberScreen;
            ViewModel.ConfirmNumber = NavigateToNumberVerificationScreen;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Must set a11y delegate to null to prevent duplication of Device.LineNumber
            _lineNumber.SetAccessibilityDelegate(null);
        }

        private void NavigateToEditNumberScreen(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            // The same device and activation details are forwarded to the next activity, together
            // with a true flag.
            StartActivity(KeepOrEditNumberActivity.NewIntent(Activity, device, activationDetails, true));
        }

        private void NavigateToNumberVerificationScreen(DeviceV2 device)
        {
            // Only the device is passed on; the first and third arguments are given as null.
            StartActivity(PortTransferNumberFormActivity.NewIntent(Activity, null, device, null));
        }
    }
}
