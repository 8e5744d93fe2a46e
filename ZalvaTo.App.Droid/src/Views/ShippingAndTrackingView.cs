/*
 * Shows a shipping-and-tracking card. It inflates its layout into itself, finds the labels and
 * containers, and binds them one way to the view model's texts and to a tracking command. It also
 * groups the content into three accessibility containers. Every field stays null until FindViews
 * fills it, so the bindings and the accessibility setup rely on FindViews having run first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class ShippingAndTrackingView : BaseLinearLayout<ShippingAndTrackingViewModel>
    {
        LinkTextView _trackingInfoTextView;
        BodyTextView _shippingTitleLabel;
        BodyTextView _priceLabel;
        Caption2TextView _shippingMethodLabel;
        Caption2TextView _statusLabel;
        Caption2TextView _addressLine1Label;
        Caption2TextView _addressLine2Label;
        RelativeLayout _paymentMethodContainer;
        LinearLayout _shippingMethodContainer;
        LinearLayout _shippingAddressContainer;

        /// <summary>
        /// Used when the view is built in code. It passes null attributes to the full constructor.
        /// </summary>
        public ShippingAndTrackingView(Context context) : this(context, null) { }
        public ShippingAndTrackingView(Context context, IAttributeSet? attrs) : base(context, attrs)
        {
            // Because this view is passed as the root, the inflated children attach directly to
            // this layout instead of to a separate parent.
            LayoutInflater.From(context).Inflate(Resource.Layout.SelfInstallKitShippingAndTracking, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _shippingTitleLabel, Resource.Id.shippingTitleLabel);
            view.FindView(ref _priceLabel, Resource.Id.priceLabel);
            view.FindView(ref _shippingMethodLabel, Resource.Id.shippingMethodLabel);
            view.FindView(ref _statusLabel, Resource.Id.statusLabel);
            view.FindView(ref _addressLine1Label, Resource.Id.addressLine1Label);
            view.FindView(ref _addressLine2Label, Resource.Id.addressLine2Label);
            view.FindView(ref _trackingInfoTextView, Resource.Id.trackingInfoTextView);
            view.FindView(ref _paymentMethodContainer, Resource.Id.paymentMethodContainer);
            view.FindView(ref _shippingMethodContainer, Resource.Id.shippingMethodContainer);
            view.FindView(ref _shippingAddressContainer, Resource.Id.shippingAddressContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ShippingTitle, v => v._shippingTitleLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.PriceText, v => v._priceLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingMethodText, v => v._shippingMethodLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.ShippingStatusText, v => v._statusLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.AddressTextLine1, v => v._addressLine1Label.Text);
            this.OneWayBind(ViewModel, vm => vm.AddressTextLine2, v => v._addressLine2Label.Text);
            // The tracking view is a link, so its text goes to LinkText rather than Text.
            this.OneWayBind(ViewModel, vm => vm.TrackingInfoButtonText, v => v._trackingInfoTextView.LinkText);

            // The command is bound to the link view itself, so activating that view runs
            // ViewTrackingInfoCommand.
            this.BindCommand(ViewModel, vm => vm.ViewTrackingInfoCommand, v => v._trackingInfoTextView);

            // The converter turns the view-model flag into a Visibility value, because Visibility
            // cannot take the property directly.
            this.OneWayBind(ViewModel, vm => vm.HideTrackingURL, v => v._trackingInfoTextView.Visibility, new IsGoneConverter());

            // Each container gets one combined description, so a screen reader announces the group
            // as a single item.
            this.OneWayBind(ViewModel, vm => vm.ShippingAddressAccessibilityLabel, v => v._shippingAddressContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.ShippingAndPriceAccessibilityLabel, v => v._paymentMethodContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.ShippingMethodAndStatusAccessibilityLabel, v => v._shippingMethodContainer.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Marking only the root as not important keeps screen readers off the card itself. Its
            // children are still reachable, so focus lands on the three containers below.
            ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _shippingMethodContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _shippingAddressContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
