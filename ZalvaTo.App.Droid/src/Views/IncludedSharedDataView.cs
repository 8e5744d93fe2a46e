/*
 * Shows the included shared data entry as a main label and a detail label, bound from a
 * DataUsageElementsViewModel. The layout is inflated into the view, and FindViews locates the
 * inner layout and its two labels. PrimaryText and TertiaryText go to the two labels, and
 * AccessibilityText becomes the content description of the inner layout.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class IncludedSharedDataView : BaseLinearLayout<DataUsageElementsViewModel>
    {
        private LinearLayout _includedDataLayout;
        private BodyTextView _includedDataLabel;
        private Caption2TextView _includedDataDetailsLabel;

        public IncludedSharedDataView(Context context) : this(context, null) { }

        public IncludedSharedDataView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.view_included_shared_data, this);
        }

        protected override void FindViews(View view)
        {
            view.FindView(ref _includedDataLayout, Resource.Id.includedDataLayout);
            view.FindView(ref _includedDataLabel, Resource.Id.includedDataLabel);
            view.FindView(ref _includedDataDetailsLabel, Resource.Id.includedDataDetailsLabel);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._includedDataLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TertiaryText, v => v._includedDataDetailsLabel.Text);
            // The spoken description is set on the inner includedDataLayout rather than on this
            // view, so it is read from that child.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v._includedDataLayout.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // This view is marked important for accessibility, but its own ContentDescription is
            // not set here; the descriptive text comes from includedDataLayout.
            ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
