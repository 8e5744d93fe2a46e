/*
 * Shows a modal screen that starts activating a line on a device, built from a device and a flag
 * passed through fragment arguments. NewInstance stores both in a bundle, RetrieveArguments reads
 * them back into fields, and CreateViewModel hands those fields to the view model, so the
 * arguments must be retrieved before the view model is created. Views found in FindViews are then
 * bound to view model text, visibility and commands. The view model drives navigation by invoking
 * the delegates set in SetupActions, and each of those starts another activity.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using System.Reactive;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class StartActivationFragment : ModalFragment<StartActivationViewModel>
    {
        private DeviceV2 _device;
        private bool _isNDEL;

        /// <summary>
        /// Values go into the Arguments bundle rather than straight into fields so that they
        /// survive Android recreating the fragment. The keys come from nameof on the fields, which
        /// keeps them in step with the reads in RetrieveArguments.
        /// </summary>
        public static StartActivationFragment NewInstance(DeviceV2 device, bool isNDEL)
        {
            var bundle = new Bundle();

            bundle.PutArg(nameof(_device), device);
            bundle.PutArg(nameof(_isNDEL), isNDEL);

            return new StartActivationFragment { Arguments = bundle };
        }

        protected override StartActivationViewModel CreateViewModel()
        {
            // Relies on RetrieveArguments having already filled _device and _isNDEL. Otherwise the
            // view model would receive null and false.
            return StartActivationViewModel.NewInstance(this._device, this._isNDEL);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            // These keys must match the ones NewInstance wrote, or the lookups miss.
            _device = Arguments.GetArg<DeviceV2>(nameof(_device));
            _isNDEL = Arguments.GetArg<bool>(nameof(_isNDEL));
        }

        protected override int FragmentLayout => Resource.Layout.fragment_start_activation;
        
        protected override bool DisplaysUpArrow => true;

        private DeviceActivationInfoView _deviceInfo;
        private BodyTextView _lineName;
        private Title3TextView _newNumber;
        private SMABorderlessButton _keepYourCurrentNumberButton;
        private SMAPrimaryButton _continueButton;
        private SMASecondaryButton _viewSimCardInstructionsButton;
        private BodyTextView _activationInstructions;
        private BodyTextView _simCardInstructions;
        
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Each call assigns the field through ref. The bindings and the accessibility setup
            // dereference these fields, so they must run after this method.
            view.FindView(ref _deviceInfo, Resource.Id.activationInfo);
            view.FindView(ref _lineName, Resource.Id.lineName);
            view.FindView(ref _newNumber, Resource.Id.lineNumber);
            view.FindView(ref _simCardInstructions, Resource.Id.simCardInstructions);
            view.FindView(ref _keepYourCurrentNumberButton, Resource.Id.keepYourCurrentNumberButton);
            view.FindView(ref _continueButton, Resource.Id.continueButton);
            view.FindView(ref _viewSimCardInstructionsButton, Resource.Id.viewSimCardInstructionsButton);
            view.FindView(ref _activationInstructions, Resource.Id.startActivation);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.DeviceActivationInfoViewModel, v => v._deviceInfo.ViewModel);

            // Labels
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._lineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._newNumber.Text);
            
            // Instruction texts
            this.OneWayBind(ViewModel, vm => vm.StartActivationText, v => v._activationInstructions.Text);
            this.OneWayBind(ViewModel, vm => vm.StartActivationSIMCardText, v => v._simCardInstructions.Text);

            // Buttons
            this.OneWayBind(ViewModel, vm => vm.ContinueButtonText, v => v._continueButton.Text);
            this.OneWayBind(ViewModel, vm => vm.ViewSimCardInstructionButtonText,  v => v._viewSimCardInstructionsButton.Text);
            // The converter turns the IsPhone flag into a view visibility, so the keep-number
            // button's presence follows the device type.
            this.OneWayBind(ViewModel, vm => vm.IsPhone, v => v._keepYourCurrentNumberButton.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.KeepOrNewNumberButtonText, v => v._keepYourCurrentNumberButton.Text);

            // Binding the commands
            this.BindCommand(ViewModel, vm => vm.ContinueActivationCommand, v => v._continueButton);
            this.BindCommand(ViewModel, vm => vm.ViewSimCardInstructionsCommand, v => v._viewSimCardInstructionsButton);
            this.BindCommand(ViewModel, vm => vm.KeepYourCurrentNumberCommand, v => v._keepYourCurrentNumberButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls these delegates to navigate. Assigning replaces any earlier
            // handler.
            ViewModel.SIMCardVM = NavigateToSIMCardInstructionsScreen;
            ViewModel.Continue = NavigateToInProgressOrConfirmNumberScreen;
            ViewModel.OnDismiss = NavigateToActivationDashboard;
            ViewModel.OnKeepCurrentNumberSelected = OnKeepCurrentNumberSelected;
        }
        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Passing null drops any custom accessibility delegate on the number view, leaving
            // Android's default behaviour.
            _newNumber.SetAccessibilityDelegate(null);
        }
        
        private void NavigateToSIMCardInstructionsScreen()
        {
           StartActivity(SimCardInstructionsActivity.NewIntent(Activity));
        }

        /// <summary>
        /// If isPortNumber and isAlbetoVoice are both true, this opens AlbetoVoiceTransferActivity.
        /// If only isPortNumber is true, it opens ActivationConfirmNumberActivity. If isPortNumber
        /// is false, it opens LineActivationStatusActivity whatever isAlbetoVoice is, and only that
        /// path receives prospectDeviceIMEI.
        /// </summary>
        private void NavigateToInProgressOrConfirmNumberScreen(DeviceV2 device, bool isPortNumber, bool isAlbetoVoice, ActivationDetailsDTO activationDetails, string prospectDeviceIMEI)
        {
            var intent = isPortNumber && isAlbetoVoice
                ? AlbetoVoiceTransferActivity.NewIntent(Activity, device, activationDetails)
                : isPortNumber.Equals(true)
                    ? ActivationConfirmNumberActivity.NewIntent(Activity, device, activationDetails)
                    : LineActivationStatusActivity.NewIntent(Activity, device, activationDetails, false, prospectDeviceIMEI);

            StartActivity(intent);
        }

        private void OnKeepCurrentNumberSelected(DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            StartActivity(KeepOrEditNumberActivity.NewIntent(Activity, device, activationDetails, false));
        }

        private void NavigateToActivationDashboard()
        {
            var intent = ActivationDashboardActivity.NewIntent(Context, false, null);
            // With ClearTop, if the dashboard is already in the task, the activities above it are
            // finished and it is brought back rather than stacked again.
            intent.SetFlags(ActivityFlags.ClearTop);
            Context.StartActivity(intent);
        }
    }
}
