/*
 * Shows one order row per datasource entry. The selection callback given at construction is passed
 * to the datasource each time a row binds, so the datasource builds a view model wired to that
 * callback.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// One row per order; the selection callback goes to the datasource with every bind.
    /// </summary>
    public class OrdersAdapter : RecyclerView.Adapter
    {
        private readonly OrdersDatasource _datasource;
        /// <summary>
        /// Called with a string and an int for the chosen order, as the datasource invokes it.
        /// </summary>
        private readonly Action<string, int> _onOrderSelected;

        public override int ItemCount => _datasource.Count;

        public OrdersAdapter(OrdersDatasource datasource, Action<string, int> onOrderSelected)
        {
            _datasource = datasource;
            _onOrderSelected = onOrderSelected;
        }

        /// <summary>
        /// A fresh view model is requested on every bind, so recycled rows never keep an old
        /// order's data.
        /// </summary>
        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            (holder as OrdersCell).ViewModel = _datasource.GetCellViewModel(position, _onOrderSelected) as FourElementViewModel;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            // Every row uses the same layout; there is a single view type.
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_orders, parent, false);
            return new OrdersCell(view);
        }
    }
}
