/*
 * Runs the Android sign-in screen: it looks up the layout's views, ties them to a SignInViewModel
 * through ReactiveUI bindings, and gives the view model callbacks for sign-in errors, alert
 * dismissal and biometric sign-in. Biometric sign-in takes one of two paths by API level, and both
 * report back through this fragment's callback methods, which only forward to the view model. The
 * fields set in FindViews are read by the binding, control, action and accessibility setup, so
 * those steps depend on FindViews having run first. The fragment is itself the listener for
 * keyboard editor actions and for global layout passes.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Disposables;
using System.Reactive;
using System.Diagnostics.CodeAnalysis;

using ReactiveUI;
using Android.App;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Android.OS;
using Android.Runtime;
using AndroidX.AppCompat.App;
using Android.Text;
using Android.Content;
using Android.Text.Method;
using Android.Text.Style;
using AndroidX.AppCompat.Widget;
using Android.Content.Res;
using Android.Util;
using Google.Android.Material.TextField;
using AndroidX.CardView.Widget;

using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Services;
using ZalvaTo.Lib.Core.Converters;
using XUAnalytics.Connector.Android;
using ZalvaTo.App.Droid.Components.Buttons;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// Besides being the sign-in fragment, the class is the layout listener, the biometric callback
    /// target and the editor-action listener, so each of those registrations passes this.
    /// </summary>
    public class SignInFragment : BaseFragment<SignInViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, IBiometricPromptCallBack, TextView.IOnEditorActionListener
    {
        /// <summary>
        /// Builds the fragment with no arguments bundle; all its state comes from the view model
        /// and the inflated layout.
        /// </summary>
        public static SignInFragment NewInstance()
        {
            SignInFragment signInFragment = new SignInFragment();
            return signInFragment;
        }

        /// <summary>
        /// The tag under which the fingerprint dialog is added to the activity's fragment manager.
        /// </summary>
        const String DIALOG_FRAGMENT_TAG = "fingerprintAuthenticationDialogFragment";

        private ValidatableTextFieldView _usernameField;
        private SecureValidatableTextFieldView _passwordField;
        private SwitchCompat _rememberMeSwitch;
        private BodyTextView _rememberMeTitle;
        private ImageView _signInImageView;
        private BodyTextView _signInLabel;
        private SMAPrimaryButton _signInButton;
        private LinkTextView _forgotTextView;
        private LinkTextView _createUsernameTextView;
        private ScrollView signInScrollView;
        private LinearLayout _signInFragment;
        private SMABorderlessButton _biometricsButton;
        private LinearLayout _biometricsButtonContainer;
        private LinearLayout _saveCredentialsLinearLayout;
        private FrameLayout _biometricsFrame;

        private FingerprintAuthenticationDialogFragment _fingerPrintAuthenticationDialogFragment;

        public override void OnResume()
        {
            base.OnResume();

            // These calls run on every resume, not just the first display, so returning to the
            // screen re-runs the biometrics-disabled alert logic and the maintenance check.
            ViewModel.OnDisplayBiometricsDisabledAlert();
            CheckForMaintenance();

            // Update Required
            if (ViewModel.UpdateRequiredViewModel.IsAppOutdated)
            {
                // Making both text fields non-focusable stops the user from typing credentials
                // while the view model reports the app as outdated.
                _usernameField.TextInputWrapper.EditText.Focusable = false;
                _passwordField.TextInputWrapper.EditText.Focusable = false;
            }
        }

        protected override int FragmentLayout => Resource.Layout.fragment_sign_in;
        protected override bool HasActionBar => false;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Each lookup passes the field by ref so the found view is stored in it; every later
            // setup step reads these fields.
            view.FindView(ref _usernameField, Resource.Id.fragment_sign_in_usernameField);
            view.FindView(ref _passwordField, Resource.Id.fragment_sign_in_passwordField);
            view.FindView(ref _rememberMeSwitch, Resource.Id.fragment_sign_in_rememberMeSwitch);
            view.FindView(ref _rememberMeTitle, Resource.Id.fragment_sign_in_rememberMeTextView);
            view.FindView(ref _signInButton, Resource.Id.fragment_sign_in_signInButton);
            view.FindView(ref _signInLabel, Resource.Id.fragment_sign_in_signInTextView);
            view.FindView(ref _signInImageView, Resource.Id.fragment_sign_in_imageView);
            view.FindView(ref _forgotTextView, Resource.Id.fragment_sign_in_forgotTextView);
            view.FindView(ref _createUsernameTextView, Resource.Id.fragment_sign_in_createNewTextView);
            view.FindView(ref _signInFragment, Resource.Id.fragment_sign_in_layout);
            view.FindView(ref signInScrollView, Resource.Id.fragment_sign_in_scrollView);
            view.FindView(ref _biometricsButton, Resource.Id.fragment_sign_in_biometrics_button);
            view.FindView(ref _biometricsButtonContainer, Resource.Id.fragment_sign_in_biometrics_button_container);
            view.FindView(ref _saveCredentialsLinearLayout, Resource.Id.fragment_sign_in_saveCredentials);
            view.FindView(ref _biometricsFrame, Resource.Id.fragment_sign_in_biometrics_frame);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Bind is two-way, so the text field views and the view model share the same field
            // view models.
            this.Bind(ViewModel, vm => vm.UsernameTextFieldViewModel, v => v._usernameField.ViewModel);

            this.Bind(ViewModel, vm => vm.PasswordTextFieldViewModel, v => v._passwordField.ViewModel);

            // Two-way binding means toggling the switch writes SaveCredentials, and changes in the
            // view model move the switch.
            this.Bind(ViewModel, vm => vm.SaveCredentials, v => v._rememberMeSwitch.Checked);

            this.BindCommand(ViewModel, vm => vm.SignInCommand, v => v._signInButton);

            this.BindCommand(ViewModel, vm => vm.CreateUsernameCommand, v => v._createUsernameTextView);

            this.BindCommand(ViewModel, vm => vm.ForgotUsernamePasswordCommand, v => v._forgotTextView);

            // The command is bound to the surrounding frame, so a tap anywhere in the frame starts
            // biometric sign-in; the button inside only has its text bound.
            this.BindCommand(ViewModel, vm => vm.SignInWithBiometricsCommand, v => v._biometricsFrame);

            // The two rows use opposite converters on different flags: the save-credentials row
            // goes through IsGoneConverter on BiometricsEnabledOnDevice, the biometrics container
            // through IsVisibleConverter on BiometricsEnrolledInApp.
            this.OneWayBind(ViewModel, vm => vm.BiometricsEnabledOnDevice, v => v._saveCredentialsLinearLayout.Visibility, new IsGoneConverter());

            this.OneWayBind(ViewModel, vm => vm.BiometricsEnrolledInApp, v => v._biometricsButtonContainer.Visibility, new IsVisibleConverter());
          
            this.OneWayBind(ViewModel, vm => vm.SignInButtonText, v => v._signInButton.Text);

            this.OneWayBind(ViewModel, vm => vm.BiometricButtonText, v => v._biometricsButton.Text);

            this.OneWayBind(ViewModel, vm => vm.ForgotButtonText, v => v._forgotTextView.LinkText);

            this.OneWayBind(ViewModel, vm => vm.RememberMeLabelText, v => v._rememberMeTitle.Text);

            this.OneWayBind(ViewModel, vm => vm.CreateUsernameText, v => v._createUsernameTextView.LinkText);

            this.OneWayBind(ViewModel, vm => vm.SignInLabelText, v => v._signInLabel.Text);

            // The converter is built with the image view itself, so _signInImageView must already
            // be found when bindings are set up.
            this.OneWayBind(ViewModel, vm => vm.SignInImageName, v => v._signInImageView, Context, new StringToImageConverter(_signInImageView));

            this.OneWayBind(ViewModel, vm => vm.SignInImageAccessibilityLabel, v => v._signInImageView.ContentDescription);

            this.OneWayBind(ViewModel, vm => vm.RememberMeAccessibilityLabel, v => v._rememberMeSwitch.ContentDescription);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Registers OnGlobalLayout to run on every layout pass of the base layout.
            baseFragmentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);

            // Both fields share one listener; OnEditorAction decides what each keyboard action
            // does.
            _usernameField.TextInputWrapper.EditText.SetOnEditorActionListener(this);
            _passwordField.TextInputWrapper.EditText.SetOnEditorActionListener(this);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model invokes these delegates; until they are assigned here it has no way
            // to move focus or open the biometric prompt.
            ViewModel.OnAlertDismissed = CaptchaAlertDismissed;
            ViewModel.OnSignInWithBiometrics = SignInWithBiometrics;
            ViewModel.OnSignInError = OnSignInError;
        }

        private void OnSignInError()
        {
            // After a failed sign-in, focus returns to the username field and leaves the password
            // field, so the user starts over at the top.
            _usernameField.TextInputWrapper.EditText.RequestFocus();
            _passwordField.TextInputWrapper.EditText.ClearFocus();
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Sign In Container Accessibility
            _signInFragment.ImportantForAccessibility = ImportantForAccessibility.No;

            // Image Accessibility
            _signInImageView.ImportantForAccessibility = ImportantForAccessibility.Yes;

            // TextInputLayout Accessibility
            _usernameField.TextInputWrapper.RemoveErrorAccessibilityMessage();
            // Removing the error accessibility message on both wrappers keeps screen readers from
            // announcing the fields' error text.
            _passwordField.TextInputWrapper.RemoveErrorAccessibilityMessage();
            // With the title hidden from accessibility, the switch's bound ContentDescription is
            // what a screen reader reads for the remember-me row.
            _rememberMeTitle.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private void CheckForMaintenance()
        {
            // The view model runs the check; this method only wraps the call for OnResume.
            ViewModel.CheckIfSignInIsUnderMaintenance();
        }

        private void SignInWithBiometrics()
        {
            // Below Q (API level 29) the fingerprint dialog is shown. From Q on, the view model's
            // authentication manager builds the prompt. Both paths report back through the
            // IBiometricPromptCallBack methods on this fragment.
            if (Build.VERSION.SdkInt < BuildVersionCodes.Q)
            {
                // The dialog keeps this fragment as its callback and is kept in a field; it is
                // shown through the activity's framework FragmentManager under
                // DIALOG_FRAGMENT_TAG.
                _fingerPrintAuthenticationDialogFragment = new FingerprintAuthenticationDialogFragment(this);
                _fingerPrintAuthenticationDialogFragment.SetStage(FingerprintAuthenticationDialogFragment.Stage.FINGERPRINT);
                _fingerPrintAuthenticationDialogFragment.Show(Activity.FragmentManager, DIALOG_FRAGMENT_TAG);

                return;
            }

            // If the view model or its authentication manager is null, the null-conditional calls
            // do nothing and no prompt appears.
            ViewModel?.LocalAuthenticationManager?.SetupBiometricPrompt(this);
        }

        private void CaptchaAlertDismissed()
        {
            // After the captcha alert closes, accessibility focus moves to the username wrapper
            // and the field's view model updates screen focus to match.
            AccessibilityUtil.Focus(_usernameField.TextInputWrapper);
            _usernameField.ViewModel.OnUpdateScreenFocus();
        }

        public void OnGlobalLayout()
        {
            // Runs on each global layout pass of the base layout, so the scroll adjustment is
            // applied again whenever the layout changes.
            ScrollUtil.Scroll(baseFragmentLayout, signInScrollView);
        }

        private void SetupMelleRiaDebugScreenLaunch()
        {
            _signInImageView.LongClickable = true;
            _signInImageView.LongClick += LaunchMelleRiaDebugScreen;
        }

        private void LaunchMelleRiaDebugScreen(object sender, View.LongClickEventArgs e)
        {
            this.StartActivity(MelleRiaDebugActivity.NewIntent(Context));
        }

        /// <summary>
        /// The biometric callbacks hold no logic of their own; success and error results go
        /// directly to the view model.
        /// </summary>
        public void DeviceOwnerAuthenticationSuccess()
        {
            ViewModel.DeviceOwnerAuthenticationSuccess();
        }

        public void DeviceOwnerAuthenticationError(string error)
        {
            ViewModel.DeviceOwnerAuthenticationError(error);
        }

        public void DeviceOwnerLockOut()
        {
            // A lockout is shown as an alert by the view model.
            ViewModel.ShowDroidLockOutAlert();
        }

        public void DeviceOwnerAuthenticationUnknownError(string error)
        {
            ViewModel.DeviceOwnerAuthenticationUnknownError(error);
        }

        #region TextView.IOnEditorActionListener

        public bool OnEditorAction(TextView v, [GeneratedEnum] ImeAction actionId, KeyEvent e)
        {
            // Next from either field moves focus to the password field; for example, Next on the
            // username keyboard jumps to the password.
            if (actionId == ImeAction.Next)
            {
                _passwordField.TextInputWrapper.EditText.RequestFocus();
                return true;
            }

            if (actionId == ImeAction.Done)
            {
                // Done hides the keyboard and does not start sign-in; returning true marks the
                // action as handled.
                this.DismissKeyboard();
                return true;
            }

            // Returning false for any other action leaves it to the default editor handling.
            return false;
        }

        #endregion
    }
}
