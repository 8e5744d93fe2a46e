/*
 * Shows one statement's details (total label, cycle range, balance, plan upgrade date, status,
 * account number and security code) as a linear layout whose text, colour and visibility follow a
 * StatementDetailsViewModel. The constructor inflates the layout, FindViews stores its child views
 * in fields, and SetupBindings ties those fields one way to view model properties. The fields must
 * therefore be found before the bindings are made.
 */
using System.Reactive;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class StatementDetailsView : BaseLinearLayout<StatementDetailsViewModel>
    {
        private Title2TextView _statementDetailsText;
        private BodyTextView _cycleRangeText;
        private Title2TextView _statementBalance;
        private BodyTextView _updagradedPlanDate;
        private Caption2TextView _statementStatusText;
        private Caption2TextView _accountNumberDetails;
        private Caption2TextView _securityCodeDetails;
        private View _separatorLine;
        private View _dividerLine;

        /// <summary>
        /// Code-only constructor that forwards a null attribute set to the constructor that
        /// inflates the layout.
        /// </summary>
        public StatementDetailsView(Context context) : this(context, null)
        {
        }

        public StatementDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = LayoutInflater.From(context);
            // Passing this as the root attaches the inflated children directly to this layout,
            // which is where FindViews later looks for them.
            inflater.Inflate(Resource.Layout.item_statement_detail, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each call looks up a child by its resource id and assigns it to the referenced
            // field.
            view.FindView(ref _statementDetailsText, Resource.Id.detailLabelTxt);
            view.FindView(ref _cycleRangeText, Resource.Id.detailMessageTxt);
            view.FindView(ref _statementBalance, Resource.Id.detailBalanceTxt);
            view.FindView(ref _updagradedPlanDate, Resource.Id.detailMessageUpdatedTxt);
            view.FindView(ref _statementStatusText, Resource.Id.detailsTSStatusTxt);
            view.FindView(ref _accountNumberDetails, Resource.Id.detailAccountTxt);
            view.FindView(ref _securityCodeDetails, Resource.Id.detailSecurityTxt);
            view.FindView(ref _separatorLine, Resource.Id.separatorLine);
            view.FindView(ref _dividerLine, Resource.Id.dividerLine);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            this.OneWayBind(ViewModel, vm => vm.StatementTotalText, v => v._statementDetailsText.Text);
            this.OneWayBind(ViewModel, vm => vm.CycleRangeText, v => v._cycleRangeText.Text);
            this.OneWayBind(ViewModel, vm => vm.AmountText, v => v._statementBalance.Text);

            this.OneWayBind(ViewModel, vm => vm.PlanUpgradeDate, v => v._updagradedPlanDate.Text);
            this.OneWayBind(ViewModel, vm => vm.StatusText, v => v._statementStatusText.Text);
            this.OneWayBind(ViewModel, vm => vm.AccountNumberText, v => v._accountNumberDetails.Text);
            this.OneWayBind(ViewModel, vm => vm.SecurityCodeText, v => v._securityCodeDetails.Text);
            // The whole text view is the binding target and the converter receives that same view,
            // so the status colour is applied through the converter rather than through a view
            // property.
            this.OneWayBind(ViewModel, vm => vm.StatusTextColor, v => v._statementBalance, null, new TextColorTypeConverter(_statementBalance));
            this.OneWayBind(ViewModel, vm => vm.StatusTextColor, v => v._statementStatusText, null, new TextColorTypeConverter(_statementStatusText));

            // One flag drives both visibilities through different converters, so the balance and
            // the upgrade date change together.
            this.OneWayBind(ViewModel, vm => vm.IsPlanUpgradeDetails, v => v._statementBalance.Visibility, null, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.IsPlanUpgradeDetails, v => v._updagradedPlanDate.Visibility, null, new IsVisibleConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Clearing the delegate leaves the balance with Android's default accessibility
            // handling.
            _statementBalance.SetAccessibilityDelegate(null);
        }
    }
}
