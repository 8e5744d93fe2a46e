/*
 * Lists the user's orders in a RecyclerView and opens the details screen for the order the user
 * picks. The list is not filled when the views are found. It is filled when the view model calls
 * DatasourceLoaded, which builds an adapter over ViewModel.Datasource and passes OnOrderSelected
 * as its selection handler.
 */
using Android.OS;
using AndroidX.RecyclerView.Widget;
using Android.Views;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Adapters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
    public class OrdersFragment : BaseFragment<OrdersViewModel>
    {
        private RecyclerView _recyclerView;

        public static OrdersFragment NewInstance()
        {
            return new OrdersFragment();
        }

        protected override int FragmentLayout => Resource.Layout.orders_fragment;

        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _recyclerView, Resource.Id.recyclerview);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // _recyclerView must already be found when the view model calls this back, because
            // SetupRecyclerView uses it.
            ViewModel.DatasourceLoaded = SetupRecyclerView;
        }

        #region Setup

        private void SetupRecyclerView()
        {
            // Each call builds a new adapter over the current Datasource, which replaces the
            // adapter set before.
            var ordersAdapter = new OrdersAdapter(ViewModel.Datasource, OnOrderSelected);
            var layoutManager = new LinearLayoutManager(Activity);

            _recyclerView.SetAdapter(ordersAdapter);
            _recyclerView.SetLayoutManager(layoutManager);
        }

        private void OnOrderSelected(string orderNumber, int position)
        {
            // The selection is recorded before navigating, and OrderDetailsActivity receives only
            // the order number.
            ViewModel.TrackSelectedOrder();

            var intent = OrderDetailsActivity.NewIntent(Context, orderNumber);
            Context.StartActivity(intent);
        }

        #endregion
    }
}
