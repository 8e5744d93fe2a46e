/*
 * An Android linear layout that shows a shipment's tracking details for a
 * ShippingDetailsTrackingViewModel. The constructor inflates the child layout, and FindViews then
 * fills the private text-view fields from it. SetupBindings ties view-model strings one way to
 * those fields. SetupControls sets the delivery date once as formatted text. Both setup methods
 * dereference the fields, so FindViews must have run first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Components.TextViews;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class ShippingDetailsTrackingView : BaseLinearLayout<ShippingDetailsTrackingViewModel>
    {
        public ShippingDetailsTrackingView(Context context) : this(context, null)
        {
        }

        /// <summary>
        /// Inflates the layout, also for the context-only constructor, which chains here, so
        /// FindViews has children to look up.
        /// </summary>
        public ShippingDetailsTrackingView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = LayoutInflater.From(context);

            // Passing this as the root attaches the inflated children directly under this layout.
            inflater.Inflate(Resource.Layout.shipping_details_tracking_view, this);
        }



        /// <summary>
        /// Each field stays null until FindViews assigns it through its ref argument.
        /// </summary>
        private BodyTextView _shippingMethodLabel;
        private Title3StyleNoHeaderTextView _statusLabel;
        private BodyTextView _shippingTitle;
        private BodyTextView _addressName;
        private Title3StyleNoHeaderTextView _shippingDeliveryDateHeader;
        private BodyTextView _shippingDeliveryDate;
        private Caption2TextView _shippingStatusDetails;
        private BodyTextView _addressLine1Label;
        private BodyTextView _addressLine2Label;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // FindView writes the found child into the referenced field, typed by the field's own
            // text-view class.
            view.FindView(ref _statusLabel, Resource.Id.shippingViewStatusHeader);
            view.FindView(ref _shippingMethodLabel, Resource.Id.shippingViewDeliveryMethodLabel);
            view.FindView(ref _shippingTitle, Resource.Id.shippingViewStatusLabel);
            view.FindView(ref _addressName, Resource.Id.shippingViewAddressName);
            view.FindView(ref _statusLabel, Resource.Id.shippingViewStatusHeader);
            view.FindView(ref _shippingDeliveryDate, Resource.Id.shippingViewDeliveryDateLabel);
            view.FindView(ref _shippingDeliveryDateHeader, Resource.Id.shippingViewDeliveryDateHeader);
            view.FindView(ref _addressLine1Label, Resource.Id.shippingViewAddressLine1);
            view.FindView(ref _addressLine2Label, Resource.Id.shippingViewAddressLine2);
            view.FindView(ref _shippingStatusDetails, Resource.Id.shippingViewStatusDetailsLabel);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // One-way bindings push each view-model change to the label's Text; text on the view
            // never flows back to the view model.
            this.OneWayBind(ViewModel, vm => vm.ShippingTitle, v => v._shippingTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingMethodText, v => v._shippingMethodLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingStatusText, v => v._statusLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.FullName, v => v._addressName.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingDeliveryDateHeader, v => v._shippingDeliveryDateHeader.Text);
            this.OneWayBind(ViewModel, vm => vm.AddressStreetText, v => v._addressLine1Label.Text);
            this.OneWayBind(ViewModel, vm => vm.AddressCityStateZipText, v => v._addressLine2Label.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingDetailsDescription, v => v._shippingStatusDetails.Text);
        }

        protected override void SetupControls()
        {
            base.SetupControls();

            // The delivery date is read once here instead of being bound, so a later change to
            // ShippingDeliveryDate does not refresh this label. ViewModel must already be set when
            // this runs.
            this._shippingDeliveryDate.TextFormatted = ViewModel.ShippingDeliveryDate.ConstructDynamicFontString(Context);
        }
    }
}
