/*
 * Displays one additional charge as a description and value pair from an
 * AdditionalChargeViewModel. After the layout is inflated, FindViews resolves the two text views
 * and SetupBindings fills them. It also sets the row's content description, and SetupAccessibility
 * hides both text views from accessibility services, so the row is announced once with the
 * combined accessibility text.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class AdditionalChargeView : BaseLinearLayout<AdditionalChargeViewModel>
    {
        public AdditionalChargeView(Context context) : this(context, null) { }

        public AdditionalChargeView(Context context, IAttributeSet attrs) : base(context, attrs) {
            LayoutInflater.From(context).Inflate(Resource.Layout.additionalChargeView, this);
        }

        protected override void FindViews(View view) {
            base.FindViews(view);
            view.FindView(ref _chargeDescription, Resource.Id.chargeDescription);
            view.FindView(ref _chargeValue, Resource.Id.chargeValue);
        }

        protected override void SetupBindings() {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.ChargeDescription, v => v._chargeDescription.Text);
            this.OneWayBind(ViewModel, vm => vm.ChargeValue, v => v._chargeValue.Text);
            // This is bound to the row itself rather than to a child, so a screen reader gets one
            // description for the whole charge.
            this.OneWayBind(ViewModel, vm => vm.AdditionalChargeAccessibilityText, v => v.ContentDescription);
        }

        protected override void SetupAccessibility() {
            base.SetupAccessibility();
            // Without these two settings, the description and the value would also be read on
            // their own, repeating the bound content description.
            _chargeDescription.ImportantForAccessibility = ImportantForAccessibility.No;
            _chargeValue.ImportantForAccessibility = ImportantForAccessibility.No;
        }

        private BodyTextView _chargeDescription;
        private BodyTextView _chargeValue;
    }
}
