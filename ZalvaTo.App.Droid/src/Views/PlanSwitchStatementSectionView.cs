/*
 * Displays one plan-switch statement section. The constructor inflates the layout into this view,
 * FindViews caches its child views in fields, and the other overrides bind, color and set
 * accessibility on those views from the view model. The title, amount and description text, the
 * amount's color and the container's spoken label all follow the view model one way. FindViews
 * must fill the fields before SetupBindings or StyleControls run, because both use them directly.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System.Reactive;

namespace ZalvaTo.App.Droid.Views
{
    public class PlanSwitchStatementSectionView : BaseLinearLayout<PlanSwitchStatementSectionViewModel>
    {
        private RelativeLayout _planTitleAmountContainer;
        private BodyTextView _primaryLabel;
        private BodyTextView _amountLabel;
        private Caption2TextView _detailsLabel;

        public PlanSwitchStatementSectionView(Context context) : this(context, null) { }

        public PlanSwitchStatementSectionView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater inflater = LayoutInflater.From(context);
            // Passing this as the root attaches the inflated children directly to this layout.
            _ = inflater.Inflate(Resource.Layout.plan_switch_statement_section, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _planTitleAmountContainer, Resource.Id.planTitleAmountContainer);
            view.FindView(ref _primaryLabel, Resource.Id.primaryLabel);
            view.FindView(ref _amountLabel, Resource.Id.amountLabel);
            view.FindView(ref _detailsLabel, Resource.Id.detailsLabel);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            _ = this.OneWayBind(ViewModel, vm => vm.PlanTitle, v => v._primaryLabel.Text);
            _ = this.OneWayBind(ViewModel, vm => vm.PlanAmount, v => v._amountLabel.Text);
            _ = this.OneWayBind(ViewModel, vm => vm.PlanDescription, v => v._detailsLabel.Text);

            // The converter is built around the label found earlier, so _amountLabel must already
            // be set when this runs.
            _ = this.OneWayBind(ViewModel, vm => vm.AmountTextColor, v => v._amountLabel, new TextColorTypeConverter(_amountLabel));

            _ = this.OneWayBind(ViewModel, vm => vm.PlanTitleAmountAccessibilityLabel, v => v._planTitleAmountContainer.ContentDescription);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // Applies the current color once, reading ViewModel directly, so the view model must
            // be assigned before styling.
            _amountLabel.SetThemeBasedTextColorType(ViewModel.AmountTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The container is read as one item using the bound accessibility label, and the title
            // and amount labels are hidden so a screen reader does not read them a second time.
            _planTitleAmountContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _primaryLabel.ImportantForAccessibility = ImportantForAccessibility.No;
            _amountLabel.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
