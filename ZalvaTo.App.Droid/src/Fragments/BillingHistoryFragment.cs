/*
 * Shows a list of past bill statements and opens a statement's detail screen when one is chosen.
 * List setup runs from the view model's DatasourceLoaded callback, so nothing is bound to the
 * RecyclerView until the view model reports its data. Each tap first records the position with the
 * view model, then launches HistoricStatementActivity for that overview.
 */
using AndroidX.RecyclerView.Widget;
using Android.Views;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Adapters;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Fragments
{
    public class BillingHistoryFragment : BaseFragment<BillingHistoryViewModel>
    {
        private RecyclerView _recyclerView;

        public static BillingHistoryFragment NewInstance()
        {
            return new BillingHistoryFragment();
        }

        protected override int FragmentLayout => Resource.Layout.fragment_billing_history;
        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _recyclerView, Resource.Id.billingHistoryRecyclerView);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            ViewModel.DatasourceLoaded = SetupRecyclerView;
        }

        /// <summary>
        /// Builds a new adapter over ViewModel.Datasource and a vertical linear layout manager each
        /// time the data loads, replacing whatever the list showed before.
        /// </summary>
        private void SetupRecyclerView()
        {
            var adapter = new BillingHistoryAdapter(ViewModel.Datasource, OnStatementDateSelected);
            var layoutManager = new LinearLayoutManager(Activity);

            _recyclerView.SetAdapter(adapter);
            _recyclerView.SetLayoutManager(layoutManager);
        }

        private void OnStatementDateSelected(HistoricBillStatementOverview overview, int position)
        {
            ViewModel.TrackSelectedStatement(position);

            var intent = HistoricStatementActivity.NewIntent(Activity, overview);
            StartActivity(intent);
        }
    }
}
