/*
 * Shows a bundle discount as a label and a value, both bound from the view model. Screen readers
 * get them as one element, described by the view model's AccessibilityText.
 */
using Android.Content;
using Android.Views;
using Android.Util;
using Android.Widget;
using Android.Graphics;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;

using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class BundledDiscountView : BaseLinearLayout<BundledDiscountViewModel>
    {
        RelativeLayout _bundledDataLayout;
        BodyTextView _bundledataLabel;
        BodyTextView _bundlevalueLabel;

        public BundledDiscountView(Context context) : this(context, null)
        {

        }

        public BundledDiscountView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.bundle_saving_view, this);
        }

        protected override void FindViews(View view)
        {
            view.FindView(ref _bundledDataLayout, Resource.Id.BundledataInformation);
            view.FindView(ref _bundledataLabel, Resource.Id.BundledataLabel);
            view.FindView(ref _bundlevalueLabel, Resource.Id.Bundledatavalue);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.BundleDiscountText, v => v._bundledataLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalBundleDiscount, v => v._bundlevalueLabel.Text);
            // The container's ContentDescription carries the spoken text, because
            // SetupAccessibility hides the two labels from accessibility.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v._bundledDataLayout.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // With the container set to Yes and both labels set to No, a screen reader announces
            // the row once, using the bound ContentDescription, instead of stopping on each label.
            _bundledDataLayout.ImportantForAccessibility = Android.Views.ImportantForAccessibility.Yes;
            _bundledataLabel.ImportantForAccessibility = Android.Views.ImportantForAccessibility.No;
            _bundlevalueLabel.ImportantForAccessibility = Android.Views.ImportantForAccessibility.No;
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // Only the value label gets the BorderlessButton color type; this method leaves the
            // discount text label as it is.
            _bundlevalueLabel.UpdateColorType(Lib.Core.Enums.TextColorType.BorderlessButton);
        }
    }
}
