/*
 * Binds the usage summary datasource's flat list to a RecyclerView with two row kinds: charge
 * cells and country headers. The view type is chosen from the view model's type at each position,
 * and OnCreateViewHolder inflates the matching layout.
 */
using Android.Views;
using AndroidX.RecyclerView.Widget;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Datasources;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Adapters
{
    /// <summary>
    /// Charges by country: a country row followed by its charge rows, from the flat list.
    /// </summary>
    public class ChargesListAdapter : RecyclerView.Adapter
    {
        /// <summary>
        /// View type ids returned by GetItemViewType and matched in OnCreateViewHolder.
        /// </summary>
        private const int CountryHeader = 0;
        private const int ChargesCell = 1;

        private readonly UsageSummaryDetailsDatasource _datasource;

        public override int ItemCount => _datasource.FlatViewModelCount;

        public ChargesListAdapter(UsageSummaryDetailsDatasource datasource)
        {
            _datasource = datasource;
        }

        public void OnDatasourceUpdated()
        {
            // Rebinds every row; the datasource owner calls this after changing its data.
            NotifyDataSetChanged();
        }

        public override int GetItemViewType(int position)
        {
            // Anything that is not a charges view model, including null, is treated as a country
            // header.
            return _datasource.GetViewModel(position) is ChargesSummaryCellViewModel ? ChargesCell : CountryHeader;
        }

        public override void OnBindViewHolder(RecyclerView.ViewHolder holder, int position)
        {
            var viewModel = _datasource.GetViewModel(position);

            // The holder's type decides the binding; a mismatched view model becomes null through
            // the as cast.
            if (holder is ChargesSummaryCell chargesCell)
                chargesCell.ViewModel = viewModel as ChargesSummaryCellViewModel;
            else if (holder is SingleElementCell headerCell)
                headerCell.ViewModel = viewModel as SingleElementCellViewModel;
        }

        public override RecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var inflater = LayoutInflater.From(parent.Context);

            if (viewType == ChargesCell)
                return new ChargesSummaryCell(inflater.Inflate(Resource.Layout.cell_charges_summary, parent, false));

            return new SingleElementCell(inflater.Inflate(Resource.Layout.cell_single_element, parent, false));
        }
    }
}
