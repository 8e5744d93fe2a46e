/*
 * Binds the record log datasource to a RecyclerView with three row kinds: records, date headers
 * and a show more row. The view model type at each position picks the kind. The activity and plan
 * types are copied from the datasource at construction. OnDatasourceUpdated rebinds everything
 * after the datasource changes.
 */
using Android.Content;
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// Usage records under date headers, with a show more row while more pages remain; keeps the
    /// activity and plan type it was made for.
    /// </summary>
    public class RecordLogAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type ids shared by GetItemViewType and OnCreateViewHolder; anything unmatched
        /// becomes a header.
        /// </summary>
        private const int HeaderCell = 0;
        private const int RecordCell = 1;
        private const int ShowMoreRow = 2;

        private readonly Context _context;
        private readonly RecordLogDatasource _datasource;

        /// <summary>
        /// Read once in the constructor; later changes to the datasource's types do not update
        /// these.
        /// </summary>
        public RecordLogActivityType CurrentActivityType { get; }
        public RecordLogPlanType CurrentPlanType { get; }

        /// <summary>
        /// Counts headers, records and the show more row together.
        /// </summary>
        public override int ItemCount => _datasource.CellViewModelCount;

        public RecordLogAdapter(Context context, RecordLogDatasource datasource)
        {
            _context = context;
            _datasource = datasource;
            CurrentActivityType = datasource.ActivityType;
            CurrentPlanType = datasource.PlanType;
        }

        public void OnDatasourceUpdated()
        {
            NotifyDataSetChanged();
        }

        public override int GetItemViewType(int position)
        {
            // Type patterns pick the row; a null or unknown view model falls to the header case.
            switch (_datasource.GetFlatMappedCellViewModel(position))
            {
                case RecordLogCellViewModel _:
                    return RecordCell;
                case ShowMoreCellViewModel _:
                    return ShowMoreRow;
                default:
                    return HeaderCell;
            }
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewModel = _datasource.GetFlatMappedCellViewModel(position);

            switch (holder)
            {
                case RecordLogCell recordCell:
                    recordCell.ViewModel = viewModel as RecordLogCellViewModel;
                    break;
                case ShowMoreCell showMoreCell:
                    showMoreCell.ViewModel = viewModel as ShowMoreCellViewModel;
                    // The handler reads ViewModel when tapped, so a recycled cell runs the action
                    // of the view model bound last, and a null action does nothing.
                    showMoreCell.OnSelected = _ => showMoreCell.ViewModel?.ShowMoreAction?.Invoke();
                    break;
                case RecordLogCellHeader headerCell:
                    headerCell.ViewModel = viewModel as SingleElementCellViewModel;
                    break;
            }
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            switch (viewType)
            {
                case RecordCell:
                    // Record cells also get the context kept from construction.
                    return new RecordLogCell(_context, inflater.Inflate(Resource.Layout.cell_record_log, parent, false));
                case ShowMoreRow:
                    return new ShowMoreCell(inflater.Inflate(Resource.Layout.cell_show_more, parent, false));
                default:
                    return new RecordLogCellHeader(inflater.Inflate(Resource.Layout.cell_record_log_header, parent, false));
            }
        }
    }
}
