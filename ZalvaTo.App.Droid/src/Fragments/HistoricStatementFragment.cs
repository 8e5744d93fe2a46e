/*
 * Shows one past billing statement as a set of sub-views, each bound to a child view model of
 * HistoricStatementViewModel. NewInstance packs the statement overview into the fragment
 * arguments, and RetrieveArguments reads it back into a field that CreateViewModel then passes on.
 * FindViews collects the sub-views, and SetupBindings ties their view models and visibility to
 * view-model properties. SetupActions hands the view model callbacks that fill the expandable
 * sections with generated rows or open other activities.
 */
using System.Collections.Generic;
using Android.OS;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class HistoricStatementFragment : BaseFragment<HistoricStatementViewModel>
    {
        /// <summary>
        /// Null until RetrieveArguments runs, so CreateViewModel gets the overview only if the
        /// arguments have been read first.
        /// </summary>
        HistoricBillStatementOverview _statementOverview;
        StatementDetailsView _statementDetailsView;
        PaymentBalanceView _paymentBalanceView;
        /// <summary>
        /// This expandable section holds at most one AdditionalChargesView, because
        /// OnDisplayAdditionalCharges clears it before adding.
        /// </summary>
        ExpandableView _additionalChargesExpandableView;
        private CardView _additionalChargesAndCreditsCardView;
        private View _dividerView;
        PaymentDetailsView _paymentDetailsView;
        BillingDataView _billingDataView;
        BillingOtherChargesView _billingOtherChargesView;
        SingleElementView _allInTaxesAndFeesView;
        LinearLayout _allInTaxesContainer;
        ExpandableView _creditsView;
        /// <summary>
        /// Public, and handed to the inherited ScrollView property at the end of FindViews.
        /// </summary>
        public ScrollView HistStatScrollView;
        AmountDueDetailsView _amountDueDetailsView;
        ExpandableView _paymentsExpandableView;

        public static HistoricStatementFragment NewInstance(HistoricBillStatementOverview statementOverview)
        {
            var args = new Bundle();
            // The field name serves as the bundle key, and RetrieveArguments reads with the same
            // nameof expression, so renaming the field keeps both sides matched.
            args.PutArg(nameof(_statementOverview), statementOverview);

            var fragment = new HistoricStatementFragment { Arguments = args };

            return fragment;
        }

        protected override HistoricStatementViewModel CreateViewModel() => HistoricStatementViewModel.NewInstance(_statementOverview);

        protected override int FragmentLayout => Resource.Layout.fragment_historic_statement;

        protected override bool DisplaysUpArrow => true;

        /// <summary>
        /// Reads the overview stored by NewInstance, so a fragment built without NewInstance has no
        /// such argument to read.
        /// </summary>
        protected override void RetrieveArguments() => _statementOverview = Arguments.GetArg<HistoricBillStatementOverview>(nameof(_statementOverview));

        protected override void FindViews(View view)
        {
            // The base lookup runs first, and the fields below are filled by reference from the
            // inflated layout.
            base.FindViews(view);

            view.FindView(ref _statementDetailsView, Resource.Id.statementDetailsView);
            view.FindView(ref _paymentBalanceView, Resource.Id.paymentBalanceView);
            view.FindView(ref _additionalChargesExpandableView, Resource.Id.additionalChargesExpandableView);
            view.FindView(ref _additionalChargesAndCreditsCardView, Resource.Id.additionalChargesAndCreditsView);
            view.FindView(ref _dividerView, Resource.Id.dividerTwo);
            view.FindView(ref _paymentDetailsView, Resource.Id.paymentDetailsView);
            view.FindView(ref _billingDataView, Resource.Id.billingDataView);
            view.FindView(ref _billingOtherChargesView, Resource.Id.billingOtherChargesView);
            view.FindView(ref _allInTaxesAndFeesView, Resource.Id.allInTaxesAndFeesView);
            view.FindView(ref _allInTaxesContainer, Resource.Id.allInTaxesContainer);
            view.FindView(ref _creditsView, Resource.Id.creditsView);
            view.FindView(ref HistStatScrollView, Resource.Id.histStatScrollView);
            view.FindView(ref _amountDueDetailsView, Resource.Id.amountDueDetailsView);
            view.FindView(ref _paymentsExpandableView, Resource.Id.paymentsExpandableView);

            // Reuses the scroll view found above as the inherited scroll target, so it must come
            // after the lookup of HistStatScrollView.
            ScrollView = HistStatScrollView;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Every binding is one-way, so the view model drives these views and the views never
            // write back.
            this.OneWayBind(ViewModel, vm => vm.StatementDetailsViewModel, v => v._statementDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentBalanceViewModel, v => v._paymentBalanceView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentDetailsViewModel, v => v._paymentDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingDataViewModel, v => v._billingDataView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.BillingOtherChargesViewModel, v => v._billingOtherChargesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.CreditsExpandableViewModel, v => v._creditsView.ViewModel);
            // Each flag is bound separately from its section's content, so a section can be hidden
            // while its view model is still set.
            this.OneWayBind(ViewModel, vm => vm.HasCredits, v => v._creditsView.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AdditionalChargesExpandableViewModel, v => v._additionalChargesExpandableView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalCharges, v => v._additionalChargesExpandableView.Visibility,
                new IsVisibleConverter());
            // This card wraps both the additional charges and the credits, and its visibility
            // follows a third, combined flag rather than either of theirs.
            this.OneWayBind(ViewModel, vm => vm.HasAdditionalChargesOrCredits, v => v._additionalChargesAndCreditsCardView.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HistoricBillViewAllInTaxesFeesViewModel, v => v._allInTaxesAndFeesView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.HasTaxes, v => v._allInTaxesContainer.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.AmountDueDetailsViewModel, v => v._amountDueDetailsView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentsExpandableViewModel, v => v._paymentsExpandableView.ViewModel);
            // This flag drives two views, the payment details through IsGoneConverter and the
            // payments section through IsVisibleConverter, so the two views take their visibility
            // from one flag through different converters.
            this.OneWayBind(ViewModel, vm => vm.HasPaymentsExpandableSection, v => v._paymentDetailsView.Visibility,
                new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.HasPaymentsExpandableSection, v => v._paymentsExpandableView.Visibility,
                new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.HasAmountDueSection, v => v._amountDueDetailsView.Visibility,
                new IsVisibleConverter());
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Each assignment replaces any earlier handler on the view model, and the view model
            // calls these delegates to push data or navigation requests back to this fragment.
            ViewModel.OnDisplayAdditionalCharges = OnDisplayAdditionalCharges;
            ViewModel.OnDisplayCredits = OnDisplayCredits;
            ViewModel.OnShowRecordLogs = ShowRecordLogs;
            ViewModel.OnShowCharges = ShowCharges;
            ViewModel.OnViewAllInTaxesAndFees = ViewAllInTaxesAndFees;
            ViewModel.OnDisplayStatementPayments = OnDisplayStatementPayments;
            ViewModel.OnAdditionalChargesAndCredits = OnAdditionalChargesAndCredits;
        }

        void OnDisplayAdditionalCharges(AdditionalChargesViewModel additionalChargesViewModel)
        {
            // Clearing first means repeated calls replace the content rather than stacking it, and
            // a null view model leaves the section empty.
            _additionalChargesExpandableView.ClearElements();

            if(additionalChargesViewModel != null)
            {
                // Built on Activity, while the credit and payment rows below use Context.
                var additionalChargesView = new AdditionalChargesView(Activity) { ViewModel = additionalChargesViewModel };
                _additionalChargesExpandableView.AddElement(additionalChargesView);
            }
        }

        /// <summary>
        /// Only a true value changes anything, so a later false call leaves any earlier divider
        /// changes in place.
        /// </summary>
        private void OnAdditionalChargesAndCredits(bool ExpandableDetermined)
        {
            if (ExpandableDetermined)
            {
                // For example, 16 dp and 1 dp are converted to pixels for the divider's left
                // margin and minimum height.
                var marginPx = PixelsUtil.DpToPx(16);
                var dividerHeight = PixelsUtil.DpToPx(1);
                // The divider's parent must supply margin layout parameters, otherwise this cast
                // throws InvalidCastException.
                var dividerParams = (ViewGroup.MarginLayoutParams) _dividerView.LayoutParameters;
                _dividerView.SetMinimumHeight(dividerHeight);
                dividerParams.SetMargins(marginPx, 0, 0, 0);
            }
        }

        void OnDisplayCredits(List<BillingLineItemViewModel> credits)
        {
            // Rebuilds the credits section from scratch, so a null or empty list leaves it with no
            // rows.
            _creditsView.ClearElements();

            if (credits != null)
            {
                // One BillingLineItemView is added per credit in list order, so three credits give
                // three rows.
                foreach (var credit in credits)
                {
                    var creditView = new BillingLineItemView(Context) { ViewModel = credit };
                    _creditsView.AddElement(creditView);
                }
            }
        }

        void OnDisplayStatementPayments(List<StatementPaymentDetailsViewModel> payments)
        {
            // Rebuilds the payments section the same way the credits are rebuilt, with one
            // StatementPaymentDetailsView per payment and no rows for a null or empty list.
            _paymentsExpandableView.ClearElements();

            if (payments != null)
            {
                foreach (var payment in payments)
                {
                    var paymentView = new StatementPaymentDetailsView(Context) { ViewModel = payment };
                    _paymentsExpandableView.AddElement(paymentView);
                }
            }
        }

        void ShowRecordLogs(RecordLogLineInformation recordLogLineInformation, RecordLogActivityType activityType, RecordLogPlanType planType)
        {
            // The target activity builds its own intent from these values, and the fragment starts
            // it from its Context.
            var intent = RecordLogActivity.NewIntent(Context, recordLogLineInformation, activityType, planType);
            Context.StartActivity(intent);
        }

        void ShowCharges(RecordLogLineInformation recordLogLineInformation, MonthlyCharge monthlyCharge)
        {
            // The record-log line information and the selected monthly charge travel together in
            // the intent for the charges list.
            var intent = ChargesListActivity.NewIntent(Context, recordLogLineInformation, monthlyCharge);
            Context.StartActivity(intent);
        }

        void ViewAllInTaxesAndFees(List<AdditionalCharge> taxes)
        {
                // The whole tax list is passed through unchanged, so any filtering or sorting
                // happens outside this fragment.
                var intent = AllInTaxesAndFeesActivity.NewIntent(Context, taxes);
                Context.StartActivity(intent);
        }
    }
}
