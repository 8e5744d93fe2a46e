/*
 * Shows the activation state of a line: an error icon, a status and a description text, and a
 * button that runs the view model's start-activation command. The constructor inflates the layout,
 * and FindViews then looks up the child views by id. SetupBindings binds the view model's
 * properties one way to those children. StyleControls colors the status text from HasError.
 * SetupActions gives the view model two callbacks, and each one starts an activity from this
 * view's Context.
 */
using System.Reactive.Disposables;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class LineInfoActivationView : BaseLinearLayout<LineInfoActivationViewModel>
    {
        private ImageView _activationErrorImageName;
        private Components.Buttons.SMAPrimaryButton _startActivationButton;
        private Title3TextView _activationStatusText;
        private BodyTextView _activationDescriptionText;

        public LineInfoActivationView(Context context) : this(context, null)
        {
        }

        public LineInfoActivationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating into this view adds the layout's children to it, so the ids that FindViews
            // looks up are present among them.
            LayoutInflater.From(context).Inflate(Resource.Layout.line_info_activation_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _activationErrorImageName, Resource.Id.line_info_activation_icon_image);
            view.FindView(ref _startActivationButton, Resource.Id.line_info_view_phone_activation_cta);
            view.FindView(ref _activationStatusText, Resource.Id.line_info_status_text);
            view.FindView(ref _activationDescriptionText, Resource.Id.status_description_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The binding target is the ImageView field itself, not a property on it.
            // StringToImageConverter gets that same ImageView and a false flag, and turns the
            // image name into the shown picture.
            this.OneWayBind(
                ViewModel,
                vm => vm.ActivationErrorImageName,
                v => v._activationErrorImageName,
                new StringToImageConverter(_activationErrorImageName, false));

            this.OneWayBind(ViewModel,
                vm => vm.HasError,
                v => v._activationErrorImageName.Visibility,
                new IsVisibleConverter());

            this.OneWayBind(ViewModel,
                vm => vm.StatusText,
                v => v._activationStatusText.Text);

            this.OneWayBind(ViewModel,
                vm => vm.StatusDescriptionText,
                v => v._activationDescriptionText.Text);

            this.OneWayBind(ViewModel,
                vm => vm.HasActivationButton,
                v => v._startActivationButton.Visibility,
                new IsVisibleConverter());

            this.OneWayBind(ViewModel,
                vm => vm.ActivationButtonText,
                v => v._startActivationButton.Text);

            // Unlike the one-way bindings above, this command binding is added to the view model's
            // LocalDisposables, so disposing that collection unhooks the button from the command.
            this.BindCommand(ViewModel,
                vm => vm.StartActivationCommand,
                v => v._startActivationButton)
                .DisposeWith(ViewModel?.LocalDisposables);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // HasError is read once, each time this method runs, so the color does not follow
            // later changes the way the bound properties do. ViewModel is used directly here, so
            // it must be set before styling.
            if (ViewModel.HasError)
            {
                _activationStatusText.SetThemeBasedTextColorType(TextColorType.Red);
            }
            else
            {
                _activationStatusText.SetThemeBasedTextColorType(TextColorType.Default);
            }
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // These are plain assignments, so they replace any handlers set earlier. The view
            // model invokes them to leave this view.
            ViewModel.OnNavigateToActivationDashboard = NavigateToActivationDashboard;
            ViewModel.OnUpdateCarrierInfoPressed = NavigateToPortForm;
        }

        private void NavigateToActivationDashboard()
        {
            // Passes false for the manual-delivery flag and no order number.
            // ManualConfirmDeliveryView instead forwards both values from its view model.
            Intent intent = ActivationDashboardActivity.NewIntent(Context, false, null);
            Context.StartActivity(intent);
        }

        private void NavigateToPortForm(DeviceV2 device)
        {
            // The device comes from the view model's callback and is passed on unchanged. The
            // other two arguments are null.
            Intent intent = PortTransferNumberFormActivity.NewIntent(Context, null, device, null);
            Context.StartActivity(intent);
        }
    }
}
