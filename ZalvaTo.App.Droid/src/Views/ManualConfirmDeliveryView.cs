/*
 * Asks the user whether an order has arrived, with one button that runs the view model's
 * ConfirmDeliveryModalCommand. The layout is inflated in the constructor, FindViews fetches the
 * label and the button by id, and SetupBindings binds their texts and the command. SetupActions
 * lets the view model navigate in one of two ways. One callback opens the activation dashboard
 * with a confirmation flag and an order number, and the other returns to DashboardActivity.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class ManualConfirmDeliveryView : BaseLinearLayout<ManualConfirmDeliveryViewModel>
    {
        private BodyTextView _hasOrderArrivedLabel;
        private SMABorderlessButton _confirmDeliveryButton;

        public ManualConfirmDeliveryView(Context context) : this(context, null)
        {
        }

        public ManualConfirmDeliveryView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Both constructors inflate the layout that the lookups by id depend on, the context-only
            // one by chaining here.
            LayoutInflater.From(context).Inflate(Resource.Layout.manual_confirm_delivery_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _hasOrderArrivedLabel, Resource.Id.label_did_order_arrive);
            view.FindView(ref _confirmDeliveryButton, Resource.Id.btn_manual_confirmation);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel,
                vm => vm.HasOrderArrivedText,
                v => v._hasOrderArrivedLabel.Text);

            this.OneWayBind(ViewModel,
                vm => vm.ConfirmDeliveryButtonText,
                v => v._confirmDeliveryButton.Text);

            this.BindCommand(ViewModel,
                vm => vm.ConfirmDeliveryModalCommand,
                v => v._confirmDeliveryButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // Plain assignment replaces any earlier delegates. ViewModel must be non-null here,
            // because it is used without a null check.
            ViewModel.OnNavigateToActivationDashboard = NavigateToActivationDashboard;
            ViewModel.OnNavigateToActivityLandingPage = NavigateToActivityLandingPage;
        }

        private void NavigateToActivationDashboard(bool hasManualDeliveryConfirmed, string orderNumber)
        {
            // Both arguments are forwarded unchanged from the view model's callback into the
            // dashboard intent, so the dashboard learns whether delivery was confirmed by hand and
            // for which order.
            Intent intent = ActivationDashboardActivity.NewIntent(Context, hasManualDeliveryConfirmed, orderNumber);
            Context.StartActivity(intent);
        }

        private void NavigateToActivityLandingPage()
        {
            // Unlike the dashboard path, this intent comes from DashboardActivity.ReturnIntent
            // rather than a NewIntent factory, and it takes no data from the view model.
            Intent intent = DashboardActivity.ReturnIntent(Context);
            Context.StartActivity(intent);
        }
    }
}
