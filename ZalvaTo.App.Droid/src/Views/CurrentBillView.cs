/*
 * Shows the current bill: a currency symbol, a total balance, a "total so far" text inside its own
 * container, and a bill-cycle progress view, all filled by one-way ReactiveUI bindings from
 * CurrentBillViewModel. The constructor inflates the layout, and the FindViews, SetupBindings and
 * SetupAccessibility overrides each call their base first and then work on the child views found
 * by id. The view only reads from the view model and never writes back.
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
    public class CurrentBillView : BaseLinearLayout<CurrentBillViewModel>
    {
        private DisplayTextView _totalBalanceValue;
        private Title2TextView _currencySymbol;
        private BodyTextView _totalSoFar;
        private BillCycleProgressView _billCycleProgressView;
        private LinearLayout _yourTotalSoFarContainer;

        /// <summary>
        /// Chains to the attribute constructor with null attributes, so a view created from code
        /// inflates the same layout as one created from XML.
        /// </summary>
        public CurrentBillView(Context context) : this(context, null)
        {
        }

        public CurrentBillView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout,
            // which is where FindViews later looks them up by id.
            Inflate(context, Resource.Layout.Views_CurrentBillView, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _totalBalanceValue, Resource.Id.currentBillView_total_balance_value);
            view.FindView(ref _currencySymbol, Resource.Id.currentBillView_currency_symbol);
            view.FindView(ref _totalSoFar, Resource.Id.currentBillView_total);
            view.FindView(ref _billCycleProgressView, Resource.Id.currentBillView_billCycleProgressView);
            view.FindView(ref _yourTotalSoFarContainer, Resource.Id.currentBillView_totalSoFarContainer);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.DollarSignText, v => v._currencySymbol.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalBalanceAmount, v => v._totalBalanceValue.Text);
            this.OneWayBind(ViewModel, vm => vm.TotalSoFarText, v => v._totalSoFar.Text);
            // The nested progress view gets its own view model, so its contents are bound inside
            // that view.
            this.OneWayBind(ViewModel, vm => vm.BillCycleProgressViewModel, v => v._billCycleProgressView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.TotalSoFarAccessibilityLabel, v => v._yourTotalSoFarContainer.ContentDescription);
            // HasShowProgressAmount passes through IsGoneConverter to set the container's
            // Visibility.
            this.OneWayBind(ViewModel, vm => vm.HasShowProgressAmount, v => v._yourTotalSoFarContainer.Visibility, null, new Converters.IsGoneConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Marking the container as important lets accessibility services focus it as one item
            // and read the label bound to its ContentDescription.
            _yourTotalSoFarContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
