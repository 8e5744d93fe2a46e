/*
 * Shows a permission context prompt screen driven by PermissionsContextPromptsViewModel, which
 * decides the image, texts and button commands. FindViews stores the layout's views in fields that
 * the binding and control setup then use. The view model is given a callback that opens this app's
 * page in the system settings, and it is asked to re-check the permission result each time the
 * fragment resumes.
 */
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PermissionsContextPromptsFragment : BaseFragment<PermissionsContextPromptsViewModel>
    {
        private ImageView _imageView;
        private Title1TextView _title;
        private SMAPrimaryButton _continueButton;
        private SMABorderlessButton _skipButton;
        private LinearLayout _descriptionLayout;
        private LinearLayout _fragmentContainer;

        public static PermissionsContextPromptsFragment NewInstance()
        {
            return new PermissionsContextPromptsFragment();
        }

        public override void OnResume()
        {
            base.OnResume();

            // Runs on every resume, including the return from the settings page opened by
            // NavigateToDeviceSettings, so the view model can react to a permission the user
            // changed there.
            ViewModel.CheckForPermissionsResultOnResume();
        }

        #region Base Fragment Overrides

        protected override int FragmentLayout => Resource.Layout.fragment_permissions_context_prompt;

        protected override bool DisplaysUpArrow => false;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // Each call fills the field by reference with the view of the given id; the setup
            // methods below read these fields, so they must already be set.
            view.FindView(ref _imageView, Resource.Id.permissionsImageView);
            view.FindView(ref _title, Resource.Id.permissionsTitle);
            view.FindView(ref _descriptionLayout, Resource.Id.description);
            view.FindView(ref _continueButton, Resource.Id.continueButton);
            view.FindView(ref _skipButton, Resource.Id.skipButton);
            view.FindView(ref _fragmentContainer, Resource.Id.fragment_message_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.BindCommand(ViewModel, vm => vm.ContinueButtonCommand, v => v._continueButton);
            this.BindCommand(ViewModel, vm => vm.SkipButtonCommand, v => v._skipButton);
            this.OneWayBind(ViewModel, vm => vm.ImageName, v => v._imageView,
                new StringToImageConverter(_imageView, false));
            this.OneWayBind(ViewModel, vm => vm.TitleText, v => v._title.Text);
            this.OneWayBind(ViewModel, vm => vm.ContinueButtonCTA, v => v._continueButton.Text);
            this.OneWayBind(ViewModel, vm => vm.SkipButtonCTA, v => v._skipButton.Text);
            // Container visibility follows the already-displayed flag through IsGoneConverter.
            this.OneWayBind(ViewModel, vm => vm.PermissionsContextPromptsViewAlreadyDisplayed, v => v._fragmentContainer.Visibility, new IsGoneConverter());
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // Read once, not bound: the stack of body text views is built from DescriptionTexts as
            // it is now.
            _descriptionLayout.BuildStackOfBodyTextViews(ViewModel.DescriptionTexts);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model invokes this delegate when it wants the user sent to the device
            // settings.
            ViewModel.OnNavigateToDeviceSettings = NavigateToDeviceSettings;
        }

        private void NavigateToDeviceSettings()
        {
            // The "package:" URI with this app's package name makes the settings screen open this
            // app's details page.
            var intent = new Intent(Settings.ActionApplicationDetailsSettings, Uri.Parse("package:" + Activity.PackageName));
            StartActivity(intent);
        }
        #endregion
    }
}
