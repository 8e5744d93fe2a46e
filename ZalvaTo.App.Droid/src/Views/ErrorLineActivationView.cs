/*
 * Shows a card explaining that a phone line could not be activated, filling its image, texts and
 * button labels from an ErrorLineActivationViewModel through one-way ReactiveUI bindings. The
 * constructor inflates the layout into this view, and FindViews resolves its children into fields
 * that the bindings and command hookups then use. Button taps run view-model commands. The view
 * model reports the OK press and the carrier-info press through two delegates set in SetupActions,
 * which start the activation dashboard or the port transfer form.
 */
using Android.Content;
using Android.Util;
using AndroidX.CardView.Widget;
using Android.Widget;
using Android.Views;
using ZalvaTo.App.Droid.Components.Buttons;
using ReactiveUI;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.Constants;
using System.Reactive.Disposables;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.Lib.Core.Models;
using Android.OS;
using AndroidView = Android.Views.View;

namespace ZalvaTo.App.Droid.Views
{
    public class ErrorLineActivationView : BaseLinearLayout<ErrorLineActivationViewModel>
    {
        CardView _cardView;
        ImageView _errorImage;
        BodyTextView _lineName;
        Title3TextView _lineNumber;
        BodyTextView _unableToActivateDetails;
        SMABorderlessButton _learnHowToGetTransferPinButton;
        SMAPrimaryButton _activationSupportNumberButton;
        SMASecondaryButton _okButton;

        /// <summary>
        /// Passes no attribute set, for instances created in code rather than from XML.
        /// </summary>
        public ErrorLineActivationView(Context context) : this(context, null) { }

        public ErrorLineActivationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this as root attaches the layout's children directly to this view, so
            // the ids looked up in FindViews resolve under it.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_error_line_activation, this);
        }

        protected override void FindViews(AndroidView view)
        {
            base.FindViews(view);
            // FindView writes the child with the given id into the referenced field.
            view.FindView(ref _cardView, Resource.Id.card_layout);
            view.FindView(ref _errorImage, Resource.Id.error_image);
            view.FindView(ref _lineName, Resource.Id.line_name);
            view.FindView(ref _lineNumber, Resource.Id.line_number);
            view.FindView(ref _unableToActivateDetails, Resource.Id.unable_to_activate_details);
            view.FindView(ref _learnHowToGetTransferPinButton, Resource.Id.learn_how_to_get_transfer_pin);
            view.FindView(ref _activationSupportNumberButton, Resource.Id.activation_support_number);
            view.FindView(ref _okButton, Resource.Id.ok);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // The converter is handed the target ImageView so it can load the image named by
            // ErrorImage into it.
            this.OneWayBind(ViewModel, vm => vm.ErrorImage, v => v._errorImage, null, new StringToImageConverter(_errorImage, false));
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._lineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._lineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.UnableToActivateDetails, v => v._unableToActivateDetails.Text);
            this.OneWayBind(ViewModel, vm => vm.LearnHowToGetTransferPinButtonText, v => v._learnHowToGetTransferPinButton.Text);
            // These two flags control the OK button's and the transfer-PIN button's visibility,
            // mapped from booleans by converters.
            this.OneWayBind(ViewModel, vm => vm.HasUnableToTransfer, v => v._okButton.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.DeviceIn6PErrorState, v => v._learnHowToGetTransferPinButton.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.CustomerSupportButtonText, v => v._activationSupportNumberButton.Text);
            this.OneWayBind(ViewModel, vm => vm.OkButtonText, v => v._okButton.Text);

            // Each button's click runs its command, and ReactiveUI ties the button's enabled state
            // to the command's ability to execute.
            this.BindCommand(ViewModel, vm => vm.CustomerSupportCommand, v => v._activationSupportNumberButton);
            this.BindCommand(ViewModel, vm => vm.OkButtonCommand, v => v._okButton);
            this.BindCommand(ViewModel, vm => vm.LearnToGetTransferPinCommand, v => v._learnHowToGetTransferPinButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // ViewModel is dereferenced here, so it must already be assigned when SetupActions
            // runs.
            ViewModel.OnOkButtonPressed = () => NavigateToActivationDashboard();
            ViewModel.OnUpdateCarrierInfoPressed = (device) => NavigateToPortForm(device);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Passing null drops any custom accessibility delegate on the line number, restoring
            // default accessibility behaviour.
            _lineNumber.SetAccessibilityDelegate(null);
        }

        void NavigateToActivationDashboard()
        {
            var activationDashboardIntent = ActivationDashboardActivity.NewIntent(Context, false, null);
            // ClearTop finishes any activities above an existing dashboard in the task instead of
            // stacking another copy on top.
            activationDashboardIntent.SetFlags(ActivityFlags.ClearTop);
            Context.StartActivity(activationDashboardIntent);
        }

        void NavigateToPortForm(DeviceV2 device)
        {
            // The device comes from the view model's callback, and the other arguments are left
            // null.
            var portFormIntent = PortTransferNumberFormActivity.NewIntent(Context, null, device, null);
            portFormIntent.SetFlags(ActivityFlags.ClearTop);
            Context.StartActivity(portFormIntent);
        }
    }
}
