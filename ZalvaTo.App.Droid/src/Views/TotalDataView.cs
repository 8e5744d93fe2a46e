/*
 * Shows a total data figure and its cost in two text views, with a separate spoken description for
 * screen readers. The layout is inflated into the view, FindViews looks up the container and both
 * texts, and SetupBindings pushes three view-model strings onto them one way.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;
using System.Reactive.Disposables;

namespace ZalvaTo.App.Droid.Views
{
    public class TotalDataView : BaseLinearLayout<TotalDataViewModel>
    {
        public TotalDataView(Context context) : this(context, null)
        {
        }

        public TotalDataView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var view = LayoutInflater.From(context).Inflate(Resource.Layout.TotalDataView, this);
        }

        private RelativeLayout _totalDataLayout;

        private BodyTextView _totalLabelData;

        private BodyTextView _totalCosttext;

        protected override void FindViews(View view)
        {
            // The container is kept only so that its ContentDescription can carry the
            // accessibility text.
            view.FindView(ref _totalDataLayout, Resource.Id.TotalDataLayout);
            view.FindView(ref _totalLabelData, Resource.Id.TotalLabelData);
            view.FindView(ref _totalCosttext, Resource.Id.TotalCosttext);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.TotalDataText, v => v._totalLabelData.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalDataCostText, v => v._totalCosttext.Text);
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v._totalDataLayout.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Marks this outer layout, not the inner container, as important for accessibility, so
            // screen readers do not skip it.
            ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
