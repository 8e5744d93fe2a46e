/*
 * A row holder that hands its FourElementViewModel to a nested FourElementView found in the row
 * layout, and that view renders it.
 */
using Android.Views;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class OrdersCell : BaseViewHolder<FourElementViewModel>
    {
        private readonly FourElementView _fourElementView;
        public OrdersCell(View itemView) : base(itemView)
        {
            itemView.FindView(ref _fourElementView, Resource.Id.firstPage_orders_element);
        }
        protected override void SetupBindings()
        {
            base.SetupBindings();
            // This runs on every view model change, so the nested view tracks whichever view model
            // the reused holder gets.
            _fourElementView.ViewModel = ViewModel;
        }
    }
}
