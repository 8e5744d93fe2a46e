/*
 * A row holder that hands its SingleElementViewModel to a nested SingleElementView found in the
 * row layout, and that view renders it.
 */
using Android.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Extensions;
using ReactiveUI;
using ZalvaTo.App.Droid.Views;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class BillingHistoryStatementCell : BaseViewHolder<SingleElementViewModel>
    {
        private readonly SingleElementView _singleElementView;

        public BillingHistoryStatementCell(View itemView) : base(itemView)
        {
            itemView.FindView(ref _singleElementView, Resource.Id.single_element_view);
        }
        protected override void SetupBindings()
        {
            base.SetupBindings();
            // This runs on every view model change, so the nested view follows the holder when it
            // is reused.
            _singleElementView.ViewModel = ViewModel;
        }
    }
}
