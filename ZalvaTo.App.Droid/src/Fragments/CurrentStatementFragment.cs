/*
 * Drives the current-statement screen. FindViews looks up the child views and hands the scroll
 * view to the inherited ScrollView property. SetupActions points the view model's navigation and
 * credits callbacks at this fragment, and SetupBindings pushes each child view model into its
 * matching view. The navigation callbacks start RecordLogActivity or ChargesListActivity with the
 * arguments the view model supplies, while the credits callback rebuilds the credits list. The
 * bindings target fields that FindViews fills, so FindViews has to run before SetupBindings.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using RecordLogViewModel = ZalvaTo.Lib.Core.ViewModels.Screens.RecordLogViewModel;

namespace ZalvaTo.App.Droid.Fragments
{
    public class CurrentStatementFragment : BaseFragment<CurrentStatementViewModel>
    {
        private LinearLayout _lineChargesLayout;
        private PaymentBalanceView _paymentBalanceView;
        private PaymentDetailsView _paymentDetailsView;
        private BillingDataView _billingDataView;
        private BillingOtherChargesView _billingOtherChargesView;
        private CurrentBillView _currentBillView;
        private ExpandableView _creditsView;
        /// <summary>
        /// Public so other code can reach the statement's scroll view; FindViews also assigns it to
        /// the inherited ScrollView property.
        /// </summary>
        public ScrollView CurrStatScrollView;

        public static CurrentStatementFragment NewInstance() =>
            new CurrentStatementFragment();

        protected override int FragmentLayout =>
            Resource.Layout.fragment_currentstatement;

        protected override bool DisplaysUpArrow =>
            true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _lineChargesLayout, Resource.Id.layout_charges_overview);
            view.FindView(ref _paymentBalanceView, Resource.Id.layout_payment_balance);
            view.FindView(ref _paymentDetailsView, Resource.Id.statementPaymentDetails);
            view.FindView(ref _billingDataView, Resource.Id.layout_billing_summary);
            view.FindView(ref _billingOtherChargesView, Resource.Id.layout_billing_othercharges);
            view.FindView(ref _currentBillView, Resource.Id.layout_current_bill);
            view.FindView(ref _creditsView, Resource.Id.billing_credits_layout);
            view.FindView(ref CurrStatScrollView, Resource.Id.statement_body_scroll_vw);

            // Without this, the inherited ScrollView stays unset for this screen.
            ScrollView = CurrStatScrollView;
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // These are plain assignments, so they replace any handler the view model already held
            // rather than adding to it.
            ViewModel.OnShowRecordLogs =
                ShowRecordLogs;

            ViewModel.OnShowCharges =
                ShowCharges;

            ViewModel.OnDisplayCredits = OnDisplayCredits;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.CurrentBillViewModel, v => v._currentBillView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentBalanceViewModel, v => v._paymentBalanceView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentDetailsViewModel, v => v._paymentDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingDataViewModel, v => v._billingDataView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingOtherChargesViewModel, v => v._billingOtherChargesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CreditsExpandableViewModel, v => v._creditsView.ViewModel);

            // The credits view's content and its visibility are bound separately, so an empty or
            // missing credits list alone does not hide it; only HasCredits does.
            this.OneWayBind(ViewModel, vm => vm.HasCredits, v => v._creditsView.Visibility, new IsVisibleConverter());
        }

        void ShowRecordLogs(RecordLogLineInformation recordLogLineInformation, RecordLogActivityType activityType, RecordLogPlanType planType)
        {
            var intent = RecordLogActivity.NewIntent(Context, recordLogLineInformation, activityType, planType);
            // Launches through the fragment's Context, so it depends on the fragment being
            // attached when the view model raises the callback.
            Context.StartActivity(intent);
        }

        void ShowCharges(RecordLogLineInformation recordLogLineInformation, MonthlyCharge monthlyCharge)
        {
            var intent = ChargesListActivity.NewIntent(Context, recordLogLineInformation, monthlyCharge);
            Context.StartActivity(intent);
        }

        void OnDisplayCredits(System.Collections.Generic.List<Lib.Core.ViewModels.Views.BillingLineItemViewModel> credits)
        {
            // Clearing first keeps repeated calls from stacking duplicate rows; a null list leaves
            // the view empty.
            _creditsView.ClearElements();

            if (credits != null)
            {
                foreach (var v in credits)
                {
                    // Each credit gets its own BillingLineItemView, added in list order; for
                    // example, three credits produce three rows.
                    View view = new BillingLineItemView(Context) {ViewModel = v};
                    _creditsView.AddElement(view);
                }
            }
        }
    }
}
