using System.Reactive.Linq;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.ViewHolders
{
    /// <summary>
    /// Row that shows the "show more" label; its text always follows the view model's
    /// ShowMoreButtonText.
    /// </summary>
    public class ShowMoreCell : BaseViewHolder<ShowMoreCellViewModel>
    {
        private BodyTextView _showMoreTextView;
        private bool _hasBindings;

        public ShowMoreCell(View itemView) : base(itemView)
        {
            itemView.FindView(ref _showMoreTextView, Resource.Id.InformationRequestLabel);
            // The colour type is set once here because it does not depend on the view model.
            _showMoreTextView.UpdateColorType(TextColorType.Default);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            // The bindings follow the ViewModel property, so they are made once; a holder given
            // another view model keeps them instead of adding more.
            if (_hasBindings)
            {
                return;
            }
            _hasBindings = true;

            this.OneWayBind(ViewModel, vm => vm.ShowMoreButtonText, v => v._showMoreTextView.Text);
        }
    }
}
