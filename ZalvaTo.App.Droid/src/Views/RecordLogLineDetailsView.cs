/*
 * Android view that inflates the record-log line details layout and keeps its labels, drop-down
 * and accessibility text in step with a RecordLogLineDetailsViewModel through ReactiveUI one-way
 * bindings. SetupBindings and SetupAccessibility read the fields that FindViews fills, so
 * FindViews has to run before either of them.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.App.Droid.Extensions;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
    public class RecordLogLineDetailsView : BaseLinearLayout<RecordLogLineDetailsViewModel>
    {
        private Caption2TextView _billingCycleRange;
        private Title2TextView _totalLogItemsOrIrDataTitle;
        private BodyTextView _internationalRoamingDataCountLabel;

        private RecordLogDropDownView _dropDownView;

        private LinearLayout _recordLogView;
        private LinearLayout _dropDownContainer;

        /// <summary>
        /// Chains to the two-argument constructor with null attributes, so code-created and
        /// layout-created instances inflate the same way.
        /// </summary>
        public RecordLogLineDetailsView(Context context) : this(context, null)
        {

        }

        public RecordLogLineDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            Inflate(context, Resource.Layout.record_log_line_details_layout, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _billingCycleRange, Resource.Id.billingCycleDateRange);
            view.FindView(ref _totalLogItemsOrIrDataTitle, Resource.Id.totalLogItemsOrIRDataTitle);
            view.FindView(ref _internationalRoamingDataCountLabel, Resource.Id.internationalRoamingDataCount);

            view.FindView(ref _dropDownView, Resource.Id.dropDownView);

            view.FindView(ref _recordLogView, Resource.Id.recordLogView);
            view.FindView(ref _dropDownContainer, Resource.Id.dropDownContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.BillingCycleText, v => v._billingCycleRange.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalCountTextOrIRDataTitle, v => v._totalLogItemsOrIrDataTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.DataCountText, v => v._internationalRoamingDataCountLabel.Text);

            // The roaming count label and the drop-down both follow IsCurrentActivityTypeData, but
            // through different converters; edit these two bindings together.
            this.OneWayBind(ViewModel, vm => vm.IsCurrentActivityTypeData, v => v._internationalRoamingDataCountLabel.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsCurrentActivityTypeData, v => v._dropDownView.Visibility, new IsGoneConverter());
            // The binding follows the nested path DropDownViewModel.ShouldHideDropDown, so it
            // updates when either the child view model or its flag changes.
            this.OneWayBind(ViewModel, vm => vm.DropDownViewModel.ShouldHideDropDown, v => v._dropDownContainer.Visibility, new IsGoneConverter());
            // Hands the child view model to the drop-down view, which does its own binding from
            // it.
            this.OneWayBind(ViewModel, vm => vm.DropDownViewModel, v => v._dropDownView.ViewModel);

            //    Accessibility

            this.OneWayBind(ViewModel, vm => vm.DataCountAccessibilityText, v => v._internationalRoamingDataCountLabel.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.BillingCycleAccessibilityText, v => v._billingCycleRange.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // No, unlike NoHideDescendants, affects only the container itself, so its children
            // stay reachable by screen readers.
            this._recordLogView.ImportantForAccessibility = ImportantForAccessibility.No;
            this._billingCycleRange.ImportantForAccessibility = ImportantForAccessibility.Yes;
            this._totalLogItemsOrIrDataTitle.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
