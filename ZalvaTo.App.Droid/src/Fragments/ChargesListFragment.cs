/*
 * Shows the charges for one line and one monthly charge, with a header, a payment balance view and
 * a list. The two model objects travel through the fragment's arguments bundle: NewInstance stores
 * them, RetrieveArguments reads them back and CreateViewModel passes them to the view model, so
 * arguments must be read before the view model is made. The header and balance views receive their
 * sub view models by one-way binding. The list gets a new adapter whenever the view model hands
 * over a refreshed datasource, and record log requests from the view model open RecordLogActivity.
 */
using AndroidX.RecyclerView.Widget;
using Android.OS;
using Android.Views;
using Android.Content;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Views;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ChargesListFragment : BaseFragment<ChargesListViewModel>
    {
        private RecordLogLineInformation _lineInformation;
        private MonthlyCharge _monthlyCharge;

        private PaymentBalanceView _chargesListPaymentBalanceView;
        private ChargesListHeaderView _chargesListHeaderView;
        private RecyclerView _chargesListRecyclerView;

        private LinearLayoutManager _logsViewLayoutManager;

        protected override int FragmentLayout => Resource.Layout.fragment_charges_list;
        protected override bool DisplaysUpArrow => true;

        protected override ChargesListViewModel CreateViewModel()
        {
            // Reads the fields filled by RetrieveArguments; if this ran before that method, both
            // values passed on would still be null.
            return ChargesListViewModel.NewInstance(_lineInformation, _monthlyCharge, true);
        }

        public static ChargesListFragment NewInstance(RecordLogLineInformation lineInformation, MonthlyCharge monthlyCharge)
        {
            // The keys come from nameof on the fields, so this method and RetrieveArguments use
            // the same strings, and renaming a field changes both together.
            var bundle = new Bundle()
                .PutArg(nameof(_lineInformation), lineInformation)
                .PutArg(nameof(_monthlyCharge), monthlyCharge);

            var frag = new ChargesListFragment
            {
                Arguments = bundle
            };

            return frag;
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            _lineInformation = Arguments.GetArg<RecordLogLineInformation>(nameof(_lineInformation));
            _monthlyCharge = Arguments.GetArg<MonthlyCharge>(nameof(_monthlyCharge));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _chargesListPaymentBalanceView, Resource.Id.charges_list_payment_balance_view);
            view.FindView(ref _chargesListHeaderView, Resource.Id.charges_list_header_view);
            view.FindView(ref _chargesListRecyclerView, Resource.Id.charges_list_recycler_view);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.OnShowRecordLogs = ShowRecordLogs;

            ViewModel.OnDatasourceRefresh = SetupRecyclerView;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ChargesListHeaderViewModel, v => v._chargesListHeaderView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentBalanceViewModel, v => v._chargesListPaymentBalanceView.ViewModel);
        }

        private void ShowRecordLogs(RecordLogLineInformation recordLogLineInformation, RecordLogActivityType activityType, RecordLogPlanType planType)
        {
            var intent = RecordLogActivity.NewIntent(Context, recordLogLineInformation, activityType, planType);
            Context.StartActivity(intent);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);

            // The layout manager is set once here, while the adapter is swapped on each datasource
            // refresh in SetupRecyclerView.
            _logsViewLayoutManager = new LinearLayoutManager(Activity);

            _chargesListRecyclerView.SetLayoutManager(_logsViewLayoutManager);
            _chargesListRecyclerView.NestedScrollingEnabled = false;
        }

        private void SetupRecyclerView(UsageSummaryDetailsDatasource datasource)
        {
            // Each refresh creates a new adapter over the given datasource, replaces the previous
            // one, and then tells the adapter that its data changed.
            var adapter = new ChargesListAdapter(datasource);

            _chargesListRecyclerView.SetAdapter(adapter);

            adapter.OnDatasourceUpdated();
        }
    }
}
