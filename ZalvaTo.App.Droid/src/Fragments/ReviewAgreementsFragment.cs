/*
 * Presents a screen that offers to review agreements before a device is activated. NewInstance
 * packs the consent capture URL, device and NDEL flag into the fragment's argument Bundle.
 * RetrieveArguments reads them back into fields, and CreateViewModel builds the view model from
 * those fields, so the arguments must be read first. The bindings push the view model's image,
 * texts and commands onto the views. SetupActions links the view model's cancel and start
 * callbacks to activity navigation.
 */
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ReviewAgreementsFragment : BaseFragment<ReviewAgreementsViewModel>
    {
        private string _consentCaptureUrl;
        private DeviceV2 _device;
        private bool _isNDEL;

        private ImageView _documentIcon;
        private Title2TextView _reviewAgreementsTitle;
        private BodyTextView _reviewAgreementsDescription;
        private SMAPrimaryButton _viewAgreementsButton;
        private SMABorderlessButton _cancelButton;

        public static ReviewAgreementsFragment NewInstance(string consentCaptureUrl, DeviceV2 device, bool isNDEL)
        {
            // The values travel in the Arguments Bundle so that Android can restore them when it
            // recreates the fragment.
            Bundle bundle = new Bundle();

            bundle.PutArg("_isNDEL", isNDEL);
            bundle.PutArg("_consentCaptureUrl", consentCaptureUrl);
            bundle.PutArg("_device", device);

            return new ReviewAgreementsFragment
            {
                Arguments = bundle
            };
        }

        protected override ReviewAgreementsViewModel CreateViewModel()
        {
            // Relies on RetrieveArguments having already filled these fields; before that they
            // hold null and false.
            return ReviewAgreementsViewModel.NewInstance(_consentCaptureUrl, _device, _isNDEL);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            // These keys must match the ones written in NewInstance.
            _consentCaptureUrl = Arguments.GetArg<string>("_consentCaptureUrl");
            _device = Arguments.GetArg<DeviceV2>("_device");
            _isNDEL = Arguments.GetArg<bool>("_isNDEL");
        }

        protected override int FragmentLayout => Resource.Layout.fragment_review_agreements;
        protected override bool DisplaysUpArrow => false;
        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _documentIcon, Resource.Id.documentIcon);
            view.FindView(ref _reviewAgreementsTitle, Resource.Id.reviewAgreementsTitle);
            view.FindView(ref _reviewAgreementsDescription, Resource.Id.reviewAgreementsDescription);
            view.FindView(ref _viewAgreementsButton, Resource.Id.viewAgreementsButton);
            view.FindView(ref _cancelButton, Resource.Id.cancelButton);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The icon is set through StringToImageConverter, which receives the target ImageView
            // and the Context, instead of through a plain property binding.
            this.OneWayBind(ViewModel, vm => vm.DocumentImage, v => v._documentIcon, Context,
              new StringToImageConverter(_documentIcon));

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._reviewAgreementsTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._reviewAgreementsDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.ViewAgreementsButtonText, v => v._viewAgreementsButton.Text);
            this.OneWayBind(ViewModel, vm => vm.CancelButtonText, v => v._cancelButton.Text);

            this.BindCommand(ViewModel, vm => vm.ViewAgreementsButtonCommand, v => v._viewAgreementsButton);
            this.BindCommand(ViewModel, vm => vm.CancelButtonCommand, v => v._cancelButton);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Hidden from screen readers, so only the title, description and buttons are
            // announced.
            _documentIcon.ImportantForAccessibility = ImportantForAccessibility.No;
        }
        protected override void SetupActions()
        {
            base.SetupActions();

            // The view model calls these callbacks rather than starting activities itself, so the
            // Android intents stay in the fragment.
            ViewModel.OnCancel = NavigateToActivationDashboard;
            ViewModel.OnStartActivation = NavigateToStartActivation;
        }

        private void NavigateToStartActivation(DeviceV2 device, bool isNDEL)
        {
            // The device and flag come from the view model's callback arguments, not from this
            // fragment's fields.
            Intent intent = StartActivationActivity.NewIntent(Context, device, isNDEL);
            Context.StartActivity(intent);
        }

        private void NavigateToActivationDashboard()
        {
            Intent intent = ActivationDashboardActivity.NewIntent(Context, false, null);
            // ClearTop closes any activities above an existing dashboard in the task instead of
            // stacking a new one, so cancelling returns to that dashboard.
            intent.SetFlags(ActivityFlags.ClearTop);

            Context.StartActivity(intent);
        }
    }
}
