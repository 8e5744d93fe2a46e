/*
 * Shows the shipping details of one order: the order number arrives as a fragment argument, is
 * copied into a static field, and is used to build the view model. FindViews caches the child
 * views and SetupBindings pushes view model values into them. The header texts are plain strings,
 * while the tracking, carrier and manual-confirmation views each receive their own child view
 * model. The manual-confirmation card is shown or hidden from a boolean on the view model.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.SwipeRefreshLayout.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ShippingDetailsFragment : BaseFragment<ShippingDetailsViewModel>
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this fragment; RetrieveArguments
        /// writes it and CreateViewModel reads whatever was stored last.
        /// </summary>
        private static string _orderNumber;

        private Title2TextView _ordernumberText;
        private BodyTextView _orderDateText;

        private ShippingDetailsTrackingView _shippingDetailsTrackingView;
        private LinearLayout _shippingDetailsContainer;
        private ShippingDetailsCarrierView _shippingDetailsCarrierView;

        private CardView _manualConfirmDeliveryContainer;
        private ManualConfirmDeliveryView _manualConfirmDeliveryView;
        
        /// <summary>
        /// Creates the fragment without an arguments bundle, unlike the overload that takes an
        /// order number.
        /// </summary>
        public static ShippingDetailsFragment NewInstance()
        {
            return new ShippingDetailsFragment();
        }

        protected override ShippingDetailsViewModel CreateViewModel()
        {
            return ShippingDetailsViewModel.NewInstance(_orderNumber);
        }

        protected override int SwipeRefreshLayoutResourceId => Resource.Id.swiperefresh_shipping_details;
        
        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_shippingdetails;

        public static ShippingDetailsFragment NewInstance(string orderNumber)
        {
            var args = new Bundle();
            // nameof yields the same key string that RetrieveArguments reads back, so renaming the
            // field keeps writer and reader in step.
            args.PutArg(nameof(_orderNumber), orderNumber);

            var fragment = new ShippingDetailsFragment
            {
                Arguments = args
            };

            return fragment;
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _orderNumber = Arguments.GetArg<string>(nameof(_orderNumber));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _ordernumberText, Resource.Id.ordernumber_text);
            view.FindView(ref _orderDateText, Resource.Id.order_date_text);
            view.FindView(ref _shippingDetailsTrackingView, Resource.Id.shipping_details_tracking_view);
            // Fetches the tracking view's container as well as the tracking view itself.
            view.FindView(ref _shippingDetailsContainer, Resource.Id.shipping_details_tracking_view_container);
            view.FindView(ref _shippingDetailsCarrierView, Resource.Id.shipping_details_carrier_view);
            view.FindView(ref _manualConfirmDeliveryContainer, Resource.Id.manual_confirm_delivery_card_view_container);
            view.FindView(ref _manualConfirmDeliveryView, Resource.Id.manual_confirm_delivery_card_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.OrderNumber, v => v._ordernumberText.Text);
            this.OneWayBind(ViewModel, vm => vm.OrderDate, v => v._orderDateText.Text);
            // These bindings hand each child view a child view model, so every child view binds
            // its own fields from there.
            this.OneWayBind(ViewModel, vm => vm.ShippingDetailsTrackingViewModel, v => v._shippingDetailsTrackingView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ShippingDetailsCarrierViewModel, v => v._shippingDetailsCarrierView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ManualConfirmDeliveryViewModel, v => v._manualConfirmDeliveryView.ViewModel);
            // The converter turns the boolean into the card's Visibility value, hiding the whole
            // card view rather than only the inner confirmation view.
            this.OneWayBind(ViewModel, vm => vm.HasManualConfirmDeliveryView, v => v._manualConfirmDeliveryContainer.Visibility, vmToViewConverterOverride: new IsVisibleConverter());
        }
    }
}
