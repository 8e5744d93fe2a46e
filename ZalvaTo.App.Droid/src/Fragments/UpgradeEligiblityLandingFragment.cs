/*
 * Shows a device's upgrade-eligibility screen, built from a device passed in through the fragment
 * arguments. NewInstance stores the device in a Bundle, RetrieveArguments reads it back into
 * _device, and CreateViewModel hands that device to the view model. FindViews resolves every
 * widget field before SetupBindings wires view-model text, visibility flags and commands onto
 * them. SetupActions plugs two fragment methods into view-model callbacks so that view-model
 * actions open other activities.
 */
using Android.OS;
using Android.Widget;
using Android.Content;
using Android.Views;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Activities;

namespace ZalvaTo.App.Droid.Fragments
{
    public class UpgradeEligiblityLandingFragment : BaseFragment<UpgradeEligiblityLandingViewModel>
    {
        /// <summary>
        /// Set only by RetrieveArguments; CreateViewModel and OnNavigateToPromotionalDetails read
        /// it, so it stays null if arguments were not retrieved first.
        /// </summary>
        BaseDevice _device;

        Title1TextView _upgradeYourDeviceHeader;
        LinearLayout _upgradeYourDeviceDescription;
        LinkTextView _findStoreLeftAlignedTextView;
        ZalvaTo.App.Droid.Views.SingleElementView _reviewPromotionalDetails;

        LinearLayout _centerAlignedButtonsContainer;
        LinkTextView _findStoreCenterAlignedTextView;
        Button _makeAdditionalPaymentCenterAligned;

        LinearLayout _smppContainer;
        LinkTextView _fileAClaimTextView;
        Title2TextView _smppHeader;
        BodyTextView _smppDescription;

        public static UpgradeEligiblityLandingFragment NewInstance(BaseDevice device)
        {
            // The key "_device" must match the one read in RetrieveArguments, or the device is
            // lost between creation and display.
            Bundle arguments = (new Bundle()).PutArg("_device", device);
            var fragment = new UpgradeEligiblityLandingFragment() { Arguments = arguments };
            return fragment;
        }

        /// <summary>
        /// Depends on _device having already been filled from the arguments; otherwise the view
        /// model is created with null.
        /// </summary>
        protected override UpgradeEligiblityLandingViewModel CreateViewModel() => UpgradeEligiblityLandingViewModel.NewInstance(_device);

        protected override void RetrieveArguments()
        {
            _device = Arguments.GetArg<BaseDevice>("_device");
        }

        protected override int FragmentLayout => Resource.Layout.fragment_upgrade_eligiblity_landing;

        protected override bool DisplaysUpArrow => true;

        /// <summary>
        /// Each field must be assigned here before SetupBindings or SetupControls touch it, since
        /// those methods dereference the fields directly.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _upgradeYourDeviceHeader, Resource.Id.upgradeEligibilityLanding_upgradeYourDeviceHeader);
            view.FindView(ref _upgradeYourDeviceDescription, Resource.Id.upgradeEligibilityLanding_upgradeYourDeviceDescription);
            view.FindView(ref _findStoreLeftAlignedTextView, Resource.Id.upgradeEligibilityLanding_findStoreLeftAligned);
            view.FindView(ref _reviewPromotionalDetails, Resource.Id.upgradeEligibilityLanding_reviewPromotionalDetails);

            view.FindView(ref _centerAlignedButtonsContainer, Resource.Id.upgradeEligibilityLanding_centerAlignedButtonsContainer);
            view.FindView(ref _findStoreCenterAlignedTextView, Resource.Id.upgradeEligibilityLanding_findStoreButtonCenteredAligned);
            view.FindView(ref _makeAdditionalPaymentCenterAligned, Resource.Id.upgradeEligibilityLanding_makeAdditionalPayment);

            view.FindView(ref _smppContainer, Resource.Id.upgradeEligibilityLanding_smppContainer);
            view.FindView(ref _smppHeader, Resource.Id.upgradeEligibilityLanding_smppHeader);
            view.FindView(ref _smppDescription, Resource.Id.upgradeEligibilityLanding_smppDescription);
            view.FindView(ref _fileAClaimTextView, Resource.Id.upgradeEligibilityLanding_fileAClaimTextViewButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.UpgradeYourDeviceHeading, v => v._upgradeYourDeviceHeader.Text);
            this.OneWayBind(ViewModel, vm => vm.FindAStoreButtonText, v => v._findStoreLeftAlignedTextView.LinkText);

            // The same FindAStoreButtonText feeds both store links, so the label matches whichever
            // layout is visible.
            this.OneWayBind(ViewModel, vm => vm.FindAStoreButtonText, v => v._findStoreCenterAlignedTextView.LinkText);
            this.OneWayBind(ViewModel, vm => vm.MakeAdditionalPaymentButtonText, v => v._makeAdditionalPaymentCenterAligned.Text);

            this.OneWayBind(ViewModel, vm => vm.ReviewPromotionalDetails, v => v._reviewPromotionalDetails.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.SMPPHeaderText, v => v._smppHeader.Text);
            this.OneWayBind(ViewModel, vm => vm.SMPPDescriptionText, v => v._smppDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.FileAClaimButtonText, v => v._fileAClaimTextView.LinkText);

            this.OneWayBind(ViewModel, vm => vm.ShowPromotionalDetailsSection, v => v._reviewPromotionalDetails.Visibility, new IsVisibleConverter());

            // NeedsPaymentForUpgrade drives both the centered buttons container through
            // IsVisibleConverter and the left-aligned store link through IsGoneConverter, so one
            // flag governs which store link the layout offers.
            this.OneWayBind(ViewModel, vm => vm.NeedsPaymentForUpgrade, v => v._centerAlignedButtonsContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.NeedsPaymentForUpgrade, v => v._findStoreLeftAlignedTextView.Visibility, new IsGoneConverter());
            // The payment button has its own flag, so it can be hidden even while its centered
            // container is shown.
            this.OneWayBind(ViewModel, vm => vm.ShowMakeAdditionalPayment, v => v._makeAdditionalPaymentCenterAligned.Visibility, new IsVisibleConverter());

            this.OneWayBind(ViewModel, vm => vm.ShowSMPPSection, v => v._smppContainer.Visibility, new IsVisibleConverter());

            this.BindCommand(ViewModel, vm => vm.FileAClaimCommand, v => v._fileAClaimTextView);
            this.BindCommand(ViewModel, vm => vm.FindAStoreCommand, v => v._findStoreLeftAlignedTextView);
            // Both store links run the same FindAStoreCommand, so either layout triggers identical
            // behaviour.
            this.BindCommand(ViewModel, vm => vm.FindAStoreCommand, v => v._findStoreCenterAlignedTextView);
            this.BindCommand(ViewModel, vm => vm.MakeAdditionalPaymentCommand, v => v._makeAdditionalPaymentCenterAligned);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Assigning these callbacks lets the view model trigger navigation without holding an
            // Android context.
            ViewModel.OnNavigateToPromotionalDetails = OnNavigateToPromotionalDetails;
            ViewModel.OnMakeAdditionalPaymentPressed = OnMakeAdditionalPaymentPressed;
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Built once from the current value rather than bound, so a later change to
            // UpgradeYourDeviceDescription does not rebuild the stack of text views.
            _upgradeYourDeviceDescription.CreateStackOfTextviews(Context, ViewModel.UpgradeYourDeviceDescription);
        }

        void OnNavigateToPromotionalDetails()
        {
            // Uses the fragment's own _device, unlike the payment handler below, which opens its
            // activity for the device the view model passes in.
            var intent = PromotionDetailsActivity.NewIntent(Activity, _device);
            StartActivity(intent);
        }

        void OnMakeAdditionalPaymentPressed(BaseDevice device)
        {
            var intent = MakeAdditionalPaymentActivity.NewIntent(Activity, device);
            StartActivity(intent);
        }
    }
}
