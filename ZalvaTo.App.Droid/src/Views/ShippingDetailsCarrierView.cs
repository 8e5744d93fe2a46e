/*
 * Displays a shipment's carrier details on Android. The constructor inflates the layout into this
 * view. FindViews stores the link label, header label and carrier image in fields. SetupBindings
 * ties those fields to the view model: three one-way bindings and a command on the link. The
 * bindings read the fields, so the views must be found first.
 */
using System.Linq.Expressions;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class ShippingDetailsCarrierView : BaseLinearLayout<ShippingDetailsCarrierViewModel>
    {
        /// <summary>
        /// Chains to the two-argument constructor with null attributes, so views created in code
        /// inflate the same layout.
        /// </summary>
        public ShippingDetailsCarrierView(Context context) : this(context, null)
        { }

        public ShippingDetailsCarrierView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_shipping_details_carrier, this);
        }

        private LinkTextView _trackingUrlLinkTextView;
        private BodyTextView _trackingNumberHeaderTextView;
        private ImageView _carrierImageView;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _trackingUrlLinkTextView, Resource.Id.carrierTrackingUrlLinkTextView);
            view.FindView(ref _trackingNumberHeaderTextView, Resource.Id.carrierTrackingNumberHeaderTextView);
            view.FindView(ref _carrierImageView, Resource.Id.carrierImageView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The link label shows the tracking number. Tapping it runs the navigation command
            // bound on the next line.
            this.OneWayBind(ViewModel, (vm) => vm.TrackingNumber, (v) => v._trackingUrlLinkTextView.LinkText);
            this.BindCommand(ViewModel, vm => vm.NavigateToTrackingUrlCommand, v => v._trackingUrlLinkTextView);
            this.OneWayBind(ViewModel, vm => vm.TrackingHeaderText, v => v._trackingNumberHeaderTextView.Text);
            // The converter captures _carrierImageView when it is created here, so FindViews must
            // already have filled that field. No conversion hint is passed.
            this.OneWayBind(ViewModel, vm => vm.CarrierImageName, v => v._carrierImageView,
                null, new StringToImageConverter(_carrierImageView, false));
        }
    }
}
