/*
 * Shows the biometric-enrollment screen for one view model and forwards its outcomes to the device
 * and the account handler. A single flag, passed through the fragment arguments, controls whether
 * the action bar and up arrow appear and is handed to the view model when it is created. Once the
 * views are found, ReactiveUI one-way bindings push the view model's texts, images and visibility
 * flags onto them, and the buttons are bound to its commands. The view model in turn calls back
 * into the fragment through delegates assigned in SetupActions.
 */
using Android.OS;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using Android.App;

namespace ZalvaTo.App.Droid.Fragments
{
    public class EnrollInBiometricsFragment : BaseFragment<EnrollInBiometricsViewModel>
    {
        [AppInject]
        public ILocalAuthenticationManager _localAuthentiacationManager;

        private ImageView _logoImageView;
        private ImageView _heroImageView;
        private Title1TextView _enrollInBiometricsTitle;
        private BodyTextView _enrollInBiometricsMessage;
        private BodyTextView _enrollInBiometricsInstruction;
        private SMAPrimaryButton _turnOnEnrollInBiometricsButton;
        private SMASecondaryButton _cancelEnrollInBiometricsButton;
        private SMAPrimaryButton _continueEnrollInBiometricsButton;
        private LinearLayout _cancelContainer;
        private SMABorderlessButton _dontAskAgainButton;
        /// <summary>
        /// Filled from the arguments bundle in RetrieveArguments; it stays false until then.
        /// </summary>
        private bool _isEnabledInSettings;

        [AppInject]
        public ZalvaTo.Lib.Core.Managers.Interfaces.IAccountManager _accountManager { get; set; }

        protected override int FragmentLayout => Resource.Layout.fragment_enroll_in_biometrics;
        /// <summary>
        /// Opened from settings (flag true), the screen has an action bar with an up arrow;
        /// otherwise it has neither.
        /// </summary>
        protected override bool HasActionBar => _isEnabledInSettings;
        protected override bool DisplaysUpArrow => _isEnabledInSettings;

        public static EnrollInBiometricsFragment NewInstance(bool isEnabledInSettings)
        {
            var bundle = new Bundle();
            // The bundle key is the field's own name, so this writer and the reader in
            // RetrieveArguments stay matched if the field is renamed.
            bundle.PutArg(nameof(_isEnabledInSettings), isEnabledInSettings);

            return new EnrollInBiometricsFragment
            {
                Arguments = bundle
            };
        }

        /// <summary>
        /// Reads _isEnabledInSettings, so it gives the intended result only after RetrieveArguments
        /// has copied the flag out of the bundle; before that the view model would get false.
        /// </summary>
        protected override EnrollInBiometricsViewModel CreateViewModel() =>
            EnrollInBiometricsViewModel.NewInstance(_isEnabledInSettings);

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            // Missing arguments would leave no bundle to read from, so the fragment is meant to be
            // built through NewInstance.
            _isEnabledInSettings = Arguments.GetArg<bool>(nameof(_isEnabledInSettings));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Each call assigns the found view to the referenced field; every field bound in
            // SetupBindings is filled here.
            view.FindView(ref _logoImageView, Resource.Id.enrollInBiometricsLogoImageView);
            view.FindView(ref _heroImageView, Resource.Id.enrollInBiometricsHeroImageView);
            view.FindView(ref _enrollInBiometricsTitle, Resource.Id.enrollInBiometricsTitle);
            view.FindView(ref _enrollInBiometricsMessage, Resource.Id.enrollInBiometricsMessage);
            view.FindView(ref _enrollInBiometricsInstruction, Resource.Id.enrollInBiometricsInstruction);
            view.FindView(ref _turnOnEnrollInBiometricsButton, Resource.Id.enrollInBiometricsTurnOnButton);
            view.FindView(ref _cancelEnrollInBiometricsButton, Resource.Id.enrollInBiometricsCancelButton);
            view.FindView(ref _continueEnrollInBiometricsButton, Resource.Id.enrollInBiometricsContinueButton);
            view.FindView(ref _cancelContainer, Resource.Id.enrollInBiometicsCancelContainer);
            view.FindView(ref _dontAskAgainButton, Resource.Id.enrollInBiometricsDontAskAgainButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // EnrolledInBiometrics drives three views: the continue button through
            // IsVisibleConverter, and the turn-on button and cancel row through IsGoneConverter.
            this.OneWayBind(ViewModel, vm => vm.EnrolledInBiometrics, v => v._continueEnrollInBiometricsButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.EnrolledInBiometrics, v => v._turnOnEnrollInBiometricsButton.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.EnrolledInBiometrics, v => v._cancelContainer.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.DontAskAgainVisibility, v => v._dontAskAgainButton.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.LogoVisibility, v => v._logoImageView.Visibility, new IsVisibleConverter());

            // The converter is built around _logoImageView itself, so FindViews must run before
            // this method or a null view is passed in.
            this.OneWayBind(ViewModel, vm => vm.LogoImageString, v => v._logoImageView, Context, new StringToImageConverter(_logoImageView, false));
            this.OneWayBind(ViewModel, vm => vm.HeroImageString, v => v._heroImageView, Context, new StringToImageConverter(_heroImageView, false));
            this.OneWayBind(ViewModel, vm => vm.Title, v => v._enrollInBiometricsTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Message, v => v._enrollInBiometricsMessage.Text);
            this.OneWayBind(ViewModel, vm => vm.Instruction, v => v._enrollInBiometricsInstruction.Text);
            this.OneWayBind(ViewModel, vm => vm.TurnOnBiometricsButtonCallToAction, v => v._turnOnEnrollInBiometricsButton.Text);
            this.OneWayBind(ViewModel, vm => vm.CancelModalButtonCallToAction, v => v._cancelEnrollInBiometricsButton.Text);
            this.OneWayBind(ViewModel, vm => vm.ContinueModalButtonCallToAction, v => v._continueEnrollInBiometricsButton.Text);
            this.OneWayBind(ViewModel, vm => vm.DontAskAgainButtonCallToActionText, v => v._dontAskAgainButton.Text);

            // The continue button runs DismissViewCommand, which ends in the OnDismiss callback
            // set in SetupActions.
            this.BindCommand(ViewModel, vm => vm.DismissViewCommand, v => v._continueEnrollInBiometricsButton);
            this.BindCommand(ViewModel, vm => vm.TurnOnBiometricsCommand, v => v._turnOnEnrollInBiometricsButton);
            this.BindCommand(ViewModel, vm => vm.CancelBiometricsEnrollmentCommand, v => v._cancelEnrollInBiometricsButton);
            this.BindCommand(ViewModel, vm => vm.DontAskAgainCommand, v => v._dontAskAgainButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Plain assignment replaces any handler the view model already held, so only this
            // fragment's methods receive these events.
            ViewModel.OnDismiss = OnBiometricAuthenticationEnrollmentDecisionMade;
            ViewModel.OnBiometricsEnrolled = BiometricsEnrolled;
            ViewModel.OnBiometricsFaceEnrolledNoFingerprints = NavigateToBiometricsSettingsOnDevice;
        }

        private void BiometricsEnrolled()
        {
            // Once enrollment succeeds the up arrow is removed, leaving the continue button as the
            // way forward.
            SupportActionBar.SetDisplayHomeAsUpEnabled(false);
            AccessibilityUtil.Focus(_enrollInBiometricsTitle, true, 2000);
        }

        private void NavigateToBiometricsSettingsOnDevice()
        {
            // Settings.ActionSettings opens the top-level system Settings screen, not a biometric
            // page; the user must find enrollment there.
            StartActivity(new Intent(Android.Provider.Settings.ActionSettings));
        }

        private void OnBiometricAuthenticationEnrollmentDecisionMade()
        {
            // With no AccountHandler set the null-conditional call does nothing, so the decision
            // is not reported anywhere.
            _accountManager.AccountHandler?.OnBiometricAuthenticationEnrollmentDecision();
        }
    }
}
