/*
 * Shows past statements as a flat list of heading rows and statement rows from the datasource.
 * Each position's view model type picks the row kind, and OnCreateViewHolder inflates the layout
 * for that kind.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// Past statements grouped under heading rows, from the datasource's flat list.
    /// </summary>
    public class HistoricalStatementsListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type ids shared by GetItemViewType and OnCreateViewHolder.
        /// </summary>
        private const int HeadingCell = 0;
        private const int StatementCell = 1;

        private readonly HistoricalStatementsListDataSource _datasource;

        public override int ItemCount => _datasource.FlatViewModelCount;

        public HistoricalStatementsListAdapter(HistoricalStatementsListDataSource datasource)
        {
            _datasource = datasource;
        }

        public override int GetItemViewType(int position)
        {
            // Any view model that is not a statement cell, null included, gets a heading row.
            return _datasource.GetFlatMapHeaderOrCellViewModel(position) is StatementsCellViewModel ? StatementCell : HeadingCell;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewModel = _datasource.GetFlatMapHeaderOrCellViewModel(position);

            // If the holder and view model types disagree, the as cast binds null.
            if (holder is StatementCellView statementCell)
                statementCell.ViewModel = viewModel as StatementsCellViewModel;
            else if (holder is SingleHeadingCellView headingCell)
                headingCell.ViewModel = viewModel as SingleHeadingCellViewModel;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            if (viewType == StatementCell)
                return new StatementCellView(inflater.Inflate(Resource.Layout.cell_statement, parent, false));

            // Every view type other than StatementCell inflates a heading row.
            return new SingleHeadingCellView(inflater.Inflate(Resource.Layout.cell_single_heading, parent, false));
        }
    }
}
