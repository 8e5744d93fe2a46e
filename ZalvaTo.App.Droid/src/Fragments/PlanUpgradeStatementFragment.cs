/*
 * Shows a past bill statement that includes a plan upgrade. The overview given to NewInstance is
 * stored in the fragment arguments bundle, read back in RetrieveArguments, and used to build the
 * view model in CreateViewModel, so arguments must be read before the view model is created.
 * FindViews caches the child views, and SetupBindings hands each of them its own sub view model.
 * SetupActions registers callbacks that the view model calls later. When data arrives, the plan
 * switch container is rebuilt with one section view per plan entry, and a request for taxes and
 * fees opens a separate activity with the charge list.
 */
using Android.OS;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ReactiveUI;
using System.Collections.Generic;

namespace ZalvaTo.App.Droid.Fragments
{
    public class PlanUpgradeStatementFragment : BaseFragment<PlanUpgradeStatementViewModel>
    {
        private StatementDetailsView _statementDetailsView;
        private PaymentBalanceView _paymentBalanceView;
        private PaymentDetailsView _paymentDetailsView;
        private SingleElementView _taxesFeesAndOtherChargesSingleElementView;
        private LinearLayout _planSwitchSectionView;

        private HistoricBillStatementOverview _historicBillStatementOverview;

        public static PlanUpgradeStatementFragment NewInstance(HistoricBillStatementOverview historicBillStatementOverview)
        {
            Bundle bundle = new Bundle();
            // The key must match the one read in RetrieveArguments. Keeping the value in Arguments
            // rather than only in a field lets it be read back when Android recreates the
            // fragment.
            bundle.PutArg("_historicBillStatementOverview", historicBillStatementOverview);

            return new PlanUpgradeStatementFragment()
            {
                Arguments = bundle
            };
        }

        protected override PlanUpgradeStatementViewModel CreateViewModel()
        {
            // Depends on RetrieveArguments having already filled _historicBillStatementOverview;
            // otherwise the view model is built from the field's default value.
            return PlanUpgradeStatementViewModel.NewInstance(_historicBillStatementOverview);
        }

        protected override void RetrieveArguments()
        {
            _historicBillStatementOverview = Arguments.GetArg<HistoricBillStatementOverview>("_historicBillStatementOverview");
        }

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_statement_overview;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            // The ref form assigns each cached field from the inflated layout, and the bindings
            // and DataLoaded below read these fields.
            view.FindView(ref _statementDetailsView, Resource.Id.statementDetailsView);
            view.FindView(ref _paymentBalanceView, Resource.Id.paymentBalanceView);
            view.FindView(ref _planSwitchSectionView, Resource.Id.plan_switch_section);
            view.FindView(ref _paymentDetailsView, Resource.Id.paymentDetailsView);
            view.FindView(ref _taxesFeesAndOtherChargesSingleElementView, Resource.Id.taxes_and_fees_single_element_view);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            //Statement Details
            this.OneWayBind(ViewModel, vm => vm.StatementDetailsViewModel, v => v._statementDetailsView.ViewModel);

            //Payment Balance
            this.OneWayBind(ViewModel, vm => vm.PaymentBalanceViewModel, v => v._paymentBalanceView.ViewModel);

            //Payment Details
            this.OneWayBind(ViewModel, vm => vm.PaymentDetailsViewModel, v => v._paymentDetailsView.ViewModel);

            //Taxes and Fees
            this.OneWayBind(ViewModel, vm => vm.TaxesFeesOtherChargesSingleElementViewModel, v => v._taxesFeesAndOtherChargesSingleElementView.ViewModel);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // These are delegates the view model invokes on its own; neither handler runs until
            // the view model calls it.
            ViewModel.OnViewTaxesFeesOtherCharges = NavigateAllInTaxesAndFees;
            ViewModel.OnDataLoaded = DataLoaded;
        }

        private void DataLoaded()
        {
            // Clearing first makes each load replace the plan sections instead of appending a
            // second set when data is loaded again.
            _planSwitchSectionView.ClearSubViews();

            ViewModel.PlansSection.ForEach(vm =>
            {
                // One section view is created per plan entry, in list order, with the host
                // activity as its context.
                var planSwitchSectionView = new PlanSwitchStatementSectionView(Activity)
                {
                    ViewModel = vm
                };
                _planSwitchSectionView.AddView(planSwitchSectionView);
            });
        }

        private void NavigateAllInTaxesAndFees(List<AdditionalCharge> allInTaxes)
        {
            // The charge list comes from the view model when it raises OnViewTaxesFeesOtherCharges
            // and is handed unchanged to the new activity's intent.
            var intent = AllInTaxesAndFeesActivity.NewIntent(Context, allInTaxes);
            Context.StartActivity(intent);
        }
    }
}
