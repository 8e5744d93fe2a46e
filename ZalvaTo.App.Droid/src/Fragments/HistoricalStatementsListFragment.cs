/*
 * Lists historical bill statements in a RecyclerView, but only after the view model reports
 * through a callback that its data source has loaded. When that happens, the fragment points the
 * data source's two selection callbacks at its own handlers, then builds the adapter and layout
 * manager. A monthly entry opens HistoricStatementActivity unless it is a pro-rated refund. A plan
 * upgrade entry always opens PlanUpgradeStatementActivity.
 */
using System;
using ReactiveUI;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Extensions;

using Android.OS;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using AndroidX.RecyclerView.Widget;

namespace ZalvaTo.App.Droid.Fragments
{
    public class HistoricalStatementsListFragment : BaseFragment<HistoricalStatementsListViewModel>
    {
        public static HistoricalStatementsListFragment NewInstance() {
            return new HistoricalStatementsListFragment();
        }

        #region Views

        private RecyclerView _recyclerView;

        #endregion

        #region Base Fragment

        protected override int FragmentLayout { get { return Resource.Layout.fragment_historical_statements_list; } }
        protected override bool DisplaysUpArrow { get { return true; } }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _recyclerView, Resource.Id.list_historicalStatements);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // RecyclerView setup is deferred until a data source exists, and every time this
            // callback fires, a fresh adapter replaces the previous one.
            ViewModel.OnDatasourceLoaded = SetupRecyclerView;
        }

        #endregion

        void SetupRecyclerView(HistoricalStatementsListDataSource datasource)
        {
            // Selections come back through the data source's callbacks, which are set here before
            // the data source is handed to the adapter.
            datasource.OnMonthlyRecurringChargeElementSelected = this.MonthlyRecurringChargeElementSelected;
            datasource.OnPlanUpgradeElementSelected = this.PlanUpgradeElementSelected;

            var adapter = new HistoricalStatementsListAdapter(datasource);
            // A LinearLayoutManager built with only a context lays items out vertically.
            var manager = new LinearLayoutManager(Activity);

            _recyclerView.SetAdapter(adapter);
            _recyclerView.SetLayoutManager(manager);
        }

        private void MonthlyRecurringChargeElementSelected(HistoricBillStatementOverview overview) {
            // A pro-rated refund has no statement of its own, so only other types open a detail
            // screen.
            if(overview.Type != StatementType.ProRatedRefundBilled){
                var intent = HistoricStatementActivity.NewIntent(this.Activity, overview);
                StartActivity(intent);
            }
        }

        /// <summary>
        /// Unlike the monthly handler, this one has no type check, so any plan upgrade entry opens
        /// a detail screen.
        /// </summary>
        private void PlanUpgradeElementSelected(HistoricBillStatementOverview overview)
        {
            var intent = PlanUpgradeStatementActivity.NewIntent(this.Activity, overview);
            StartActivity(intent);
        }
    }
}
