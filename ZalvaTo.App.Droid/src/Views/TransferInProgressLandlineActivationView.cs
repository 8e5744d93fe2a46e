/*
 * A layout view that shows a landline transfer in progress: an image loaded from a URL, the line's
 * name and number, a description and an OK button. Its template is inflated into the view in the
 * constructor, and the overridden hooks look up the child views, bind them one way to the view
 * model, and wire the OK button. The button runs the view model's OkButtonCommand, and the view
 * gives the view model a callback, OnOkButtonPressed, that opens the activation dashboard.
 */
using System.Reactive;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Views.Accessibility;
using Android.Widget;
using Newtonsoft.Json;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Constants;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Services;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Services;
using ZalvaTo.Lib.Core.ViewModels.Views;
using Xamarin.Essentials;

namespace ZalvaTo.App.Droid.Views
{
    public class TransferInProgressLandlineActivationView : BaseLinearLayout<TransferInProgressLandlineActivationViewModel>
    {
        private ImageView _transferImage;
        private BodyTextView _lineName;
        private Title3TextView _lineNumber;
        private BodyTextView _transferInProgressDetails;
        private SMAPrimaryButton _okbutton;

        public TransferInProgressLandlineActivationView(Context context) : this(context, null)
        {
        }

        public TransferInProgressLandlineActivationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Inflating with this view as root attaches the template's views as its children, so
            // FindViews can look them up.
            LayoutInflater.From(context).Inflate(Resource.Layout.transfer_in_progress_activation_template, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _transferImage, Resource.Id.imageview_transfer);
            view.FindView(ref _lineName, Resource.Id.textview_line_name);
            view.FindView(ref _lineNumber, Resource.Id.textview_line_number);
            view.FindView(ref _transferInProgressDetails, Resource.Id.transfer_in_progress_details);
            view.FindView(ref _okbutton, Resource.Id.ok_button);

        }
        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The converter gets the target ImageView so it can load the image into it; null is
            // the conversion hint.
            this.OneWayBind(ViewModel, vm => vm.ImageUrl, v => v._transferImage, null, new StringToImageConverter(_transferImage));
            this.OneWayBind(ViewModel, vm => vm.LineName, v => v._lineName.Text);
            this.OneWayBind(ViewModel, vm => vm.LineNumber, v => v._lineNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.Description, v => v._transferInProgressDetails.Text);
            this.OneWayBind(ViewModel, vm => vm.OkButtonText, v => v._okbutton.Text);
            // BindCommand runs OkButtonCommand on button clicks and keeps the button's enabled
            // state in line with the command's CanExecute.
            this.BindCommand(ViewModel, vm => vm.OkButtonCommand, v =>v._okbutton);
        }
        protected override void SetupActions()
        {
            base.SetupActions();
            // Assigning the delegate replaces any earlier one, so this view's navigation is the
            // callback the view model holds.
            ViewModel.OnOkButtonPressed = NavigateToActivationDashboard;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // This removes any custom accessibility delegate from the number label, which leaves
            // it with the default accessibility handling.
            _lineNumber.SetAccessibilityDelegate(null);
        }

        private void NavigateToActivationDashboard()
        {
            var intent = ActivationDashboardActivity.NewIntent(Context, false, null);
            // With ClearTop, if the dashboard is already in the task, the activities above it are
            // finished instead of another copy being stacked on top.
            intent.SetFlags(ActivityFlags.ClearTop);
            Context.StartActivity(intent);
        }
    }
}
