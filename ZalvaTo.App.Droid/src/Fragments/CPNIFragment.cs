/*
 * Shows a screen with a numeric IMEI field that carries a username, password and remember-me flag
 * from its argument bundle into a CPNIViewModel. Its texts, logo and field are bound to that view
 * model, the link runs LearnMoreCommand and the verify button runs SignInCommand. View model
 * callbacks move accessibility focus back to the link or the field, and every global layout pass
 * asks ScrollUtil to scroll. The arguments must be read before CreateViewModel runs, and the views
 * must be found before bindings are set up.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// The layout listener interface makes OnGlobalLayout run on every layout pass of the base
    /// layout once SetupControls registers it.
    /// </summary>
    public class CPNIFragment : BaseFragment<CPNIViewModel>, ViewTreeObserver.IOnGlobalLayoutListener
    {
        /// <summary>
        /// Filled only by RetrieveArguments and passed on unchanged to CPNIViewModel.NewInstance.
        /// </summary>
        string _username;
        string _password;
        bool _rememberMe;

        NumericValidatableTextFieldView _imeiField;
        ImageView _logoImageView;
        BodyTextView _cpniInstructionsLabel;
        Title1TextView _cpniTitleLabel;
        SMAPrimaryButton _verifyButton;
        LinkTextView _learnMoreCPNITextView;
        ScrollView _cpniScrollView;

        /// <summary>
        /// The bundle keys here must match the keys read back in RetrieveArguments, or those reads
        /// will not find the values.
        /// </summary>
        public static CPNIFragment NewInstance(string username, string password, bool rememberMe)
        {
            var bundle = new Bundle()
                .PutArg("_username", username)
                .PutArg("_password", password)
                .PutArg("_rememberMe", rememberMe);
            var fragment = new CPNIFragment { Arguments = bundle };
            return fragment;
        }

        protected override int FragmentLayout => Resource.Layout.fragment_cpni;

        protected override bool HasActionBar => false;

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            // The keys and types match those written in NewInstance, so a fragment built any other
            // way ends up with unset credentials.
            _username = Arguments.GetArg<string>("_username");
            _password = Arguments.GetArg<string>("_password");
            _rememberMe = Arguments.GetArg<bool>("_rememberMe");
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _imeiField, Resource.Id.CPNIFragment_CPNIImeiEditText);
            view.FindView(ref _verifyButton, Resource.Id.CPNIFragment_CPNIVerifyButton);
            view.FindView(ref _cpniInstructionsLabel, Resource.Id.CPNIFragment_CPNIInstructionsLabel);
            view.FindView(ref _logoImageView, Resource.Id.loginFragment_albetoLogoImageView);
            view.FindView(ref _learnMoreCPNITextView, Resource.Id.cpniFragment_learnMoreCPNITextView);
            view.FindView(ref _cpniTitleLabel, Resource.Id.cpniFragment_cpniTitleLabel);
            view.FindView(ref _cpniScrollView, Resource.Id.cpniScrollView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.VerifyText, v => v._verifyButton.Text);
            this.OneWayBind(ViewModel, vm => vm.LearnMoreText, v => v._learnMoreCPNITextView.LinkText);
            this.OneWayBind(ViewModel, vm => vm.InstructionsTitle, v => v._cpniTitleLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.Instructions, v => v._cpniInstructionsLabel.Text);
            // The converter is given the ImageView instance itself, so FindViews must already have
            // assigned _logoImageView or the converter receives null.
            this.OneWayBind(ViewModel, vm => vm.LogoImageName, v => v._logoImageView, Context, new StringToImageConverter(_logoImageView, false));
            this.OneWayBind(ViewModel, vm => vm.LogoImageAccessibilityLabel, v => v._logoImageView.ContentDescription);
            // This is a two-way Bind, unlike the OneWayBinds above, so the field's view model and
            // IMEINumberViewModel stay in sync in both directions.
            this.Bind(ViewModel, vm => vm.IMEINumberViewModel, v => v._imeiField.ViewModel);

            this.BindCommand(ViewModel, vm => vm.LearnMoreCommand, v => v._learnMoreCPNITextView);
            this.BindCommand(ViewModel, vm => vm.SignInCommand, v => v._verifyButton);
        }

        /// <summary>
        /// Depends on RetrieveArguments having run, since otherwise the fields still hold null and
        /// false.
        /// </summary>
        protected override CPNIViewModel CreateViewModel()
        {
            return CPNIViewModel.NewInstance(_username, _password, _rememberMe);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            _logoImageView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _imeiField.TextInputWrapper.RemoveErrorAccessibilityMessage();
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Registers this fragment, so OnGlobalLayout runs after each layout of
            // baseFragmentLayout.
            baseFragmentLayout.ViewTreeObserver.AddOnGlobalLayoutListener(this);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Moves accessibility focus back to the link, which opened the learn-more content
            // through LearnMoreCommand.
            ViewModel.OnLearnMoreDismissed = () =>
            {
                AccessibilityUtil.Focus(_learnMoreCPNITextView, true, 2000);
            };

            // Moves focus to the IMEI input wrapper, so the user lands on the field that failed.
            ViewModel.OnFailedCPNIValidation = () =>
            {
                AccessibilityUtil.Focus(_imeiField.TextInputWrapper, true, 2000);
            };
        }

        public void OnGlobalLayout()
        {
            // Passes the base layout, the scroll view and the number 200 to ScrollUtil on every
            // layout pass.
            ScrollUtil.Scroll(baseFragmentLayout, _cpniScrollView, 200);
        }
    }
}
