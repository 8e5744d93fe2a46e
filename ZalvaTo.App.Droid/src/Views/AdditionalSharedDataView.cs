/*
 * Shows the data-usage figures from a DataUsageElementsViewModel in an Android view. The view
 * inflates its own layout, finds its labels and container, and binds them one-way to the view
 * model. Both the bindings and the accessibility setup use fields that FindViews assigns, so
 * FindViews must run before either of them.
 */
using System.Reactive.Linq;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
#pragma warning disable CA1010 // Generic interface should also be implemented
    public class AdditionalSharedDataView : BaseLinearLayout<DataUsageElementsViewModel>
#pragma warning restore CA1010 // Generic interface should also be implemented
    {
        RelativeLayout _additionalDataRelativeLayout;
        LinearLayout _additionalLinearLayout;
        BodyTextView _additionaldataLabel;
        Caption2TextView _additionalvalueLabel;
        Caption2TextView _additionaldetailsLabel;
        /// <summary>
        /// Passes null attributes to the other constructor, so inflation happens in one place only.
        /// </summary>
        public AdditionalSharedDataView(Context context) : this(context, null)
        { }


        public AdditionalSharedDataView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly under this view.
            LayoutInflater.From(context).Inflate(Resource.Layout.view_additional_dataview, this);

        }
        protected override void FindViews(View view)
        {
            // FindView takes each field by ref and assigns it from the matching id in the inflated
            // layout.
            view.FindView(ref _additionaldataLabel, Resource.Id.additionaldataLabel);
            view.FindView(ref _additionalvalueLabel, Resource.Id.additionalvalueLabel);
            view.FindView(ref _additionaldetailsLabel, Resource.Id.additionaldetailsLabel);
            view.FindView(ref _additionalLinearLayout, Resource.Id.additionalInternetLinearLayout);
            view.FindView(ref _additionalDataRelativeLayout, Resource.Id.additionalDataRelativeLayout);
        }


        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._additionaldataLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._additionalvalueLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.TertiaryText, v => v._additionaldetailsLabel.Text);
            // IsGoneConverter turns IsFinalizedStatement into the details label's Visibility, so
            // this binding hides the label rather than changing its text.
            this.OneWayBind(ViewModel, x => x.IsFinalizedStatement, x => x._additionaldetailsLabel.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.AccessibilityText, v => v._additionalLinearLayout.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Makes screen readers treat the container as one element that announces the
            // AccessibilityText bound above.
            _additionalLinearLayout.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
