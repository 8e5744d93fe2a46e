/*
 * Shows one order's number, creation date, status and status description, plus a tracking-info
 * element, in a LinearLayout inflated from a layout resource. FindViews caches the child controls
 * in fields, SetupBindings copies view model values into them one way, and SetupActions gives the
 * view model a callback that opens the shipping details screen for an order number. The bindings
 * and the callback read those cached fields and ViewModel, so both must be set before they run.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class MultipleOrdersSectionView : BaseLinearLayout<MultipleOrdersSectionViewModel>
    {
        #region Private Variables/Properties
        private Title2TextView _orderNumber;
        private BodyTextView _orderCreatedDate;
        private BodyTextView _orderStatus;
        private BodyTextView _orderStatusDescription;
        private SingleElementView _viewTrackingInfoSEV;
        #endregion Private Variables/Properties

        #region Initialization
        public MultipleOrdersSectionView(Context context) : this(context, null)
        {
        }

        public MultipleOrdersSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this
            // LinearLayout, where FindViews then looks them up by id.
            LayoutInflater.From(context).Inflate(Resource.Layout.selfInstallMultipleOrdersSectionView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _orderNumber, Resource.Id.multipleOrdersOrderNumberText);
            view.FindView(ref _orderCreatedDate, Resource.Id.multipleOrdersCreatedDateText);
            view.FindView(ref _orderStatus, Resource.Id.multipleOrdersOrderStatusText);
            view.FindView(ref _orderStatusDescription, Resource.Id.multipleOrdersStatusDescriptionText);
            view.FindView(ref _viewTrackingInfoSEV, Resource.Id.multipleOrdersViewTrackingInfoSEV);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.OrderNumber, v => v._orderNumber.Text);
            this.OneWayBind(ViewModel, vm => vm.OrderCreatedDate, v => v._orderCreatedDate.Text);
            this.OneWayBind(ViewModel, vm => vm.OrderStatus, v => v._orderStatus.Text);
            this.OneWayBind(ViewModel, vm => vm.OrderStatusDescription, v => v._orderStatusDescription.Text);
            // The tracking element is itself view-model driven, so it receives a whole view model
            // rather than text.
            this.OneWayBind(ViewModel, vm => vm.TrackingInfoSEV, v => v._viewTrackingInfoSEV.ViewModel);
            // HasTrackingInfo feeds the Visibility of both the status description and the tracking
            // element, each through its own converter, so one flag decides how the two are shown.
            this.OneWayBind(ViewModel, vm => vm.HasTrackingInfo, v => v._orderStatusDescription.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.HasTrackingInfo, v => v._viewTrackingInfoSEV.Visibility, new IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();           

            // Assigning replaces any delegate OnViewTrackingInfo already held, so only this view's
            // navigation is attached to the view model.
            ViewModel.OnViewTrackingInfo = NavigateToTrackingInfo;
        }
        #endregion Initialization

        /// <summary>
        /// Builds the intent from the given order number and starts ShippingDetailsActivity from
        /// this view's Context.
        /// </summary>
        private void NavigateToTrackingInfo(string orderNumber)
        {
            var intent = ShippingDetailsActivity.NewIntent(Context, orderNumber);
            Context.StartActivity(intent);
        }
    }
}
