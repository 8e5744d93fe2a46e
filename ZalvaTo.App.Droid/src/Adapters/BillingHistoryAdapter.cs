/*
 * Feeds billing history statements into a RecyclerView: the item count and each row's view model
 * come from a BillingHistoryDatasource, and each row is a BillingHistoryStatementCell inflated
 * from one layout. The selection action given to the constructor is handed to the datasource for
 * every bound row, so a tap on a statement reaches the caller through it.
 */
using System;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.App.Droid.Adapters
{
    public class BillingHistoryAdapter : RecyclerView.Adapter
    {
        private readonly BillingHistoryDatasource _datasource;
        private readonly Action<HistoricBillStatementOverview, int> _onStatementDateSelected;

        /// <summary>
        /// Read on each call, so the list follows the datasource's current count.
        /// </summary>
        public override int ItemCount => _datasource.Count;

        public BillingHistoryAdapter(BillingHistoryDatasource datasource, Action<HistoricBillStatementOverview, int> onStatementDateSelected)
        {
            _datasource = datasource;
            _onStatementDateSelected = onStatementDateSelected;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var vGetOneBillHolder = holder as BillingHistoryStatementCell;
            var getOneBillViewModel = _datasource.GetCellViewModel(position, _onStatementDateSelected) as SingleElementViewModel;
            vGetOneBillHolder.ViewModel = getOneBillViewModel;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var view = LayoutInflater.From(parent.Context).Inflate(Resource.Layout.cell_billing_statement, parent, false);
            return new BillingHistoryStatementCell(view);
        }   
    }
}
