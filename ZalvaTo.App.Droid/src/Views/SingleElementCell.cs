/*
 * List cell that shows a single line of text from its view model. The constructor looks up the
 * text view, and the bindings copy PrimaryText into it one way. The cell's root is marked as not
 * important for accessibility.
 */
using Android.Views;
using AndroidX.Core.View;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class SingleElementCell : BaseViewHolder<SingleElementCellViewModel>
    {
        Caption2TextView _primaryText;

        public SingleElementCell(View itemView) : base(itemView)
        {
            // The view must be found here, before the base class sets up bindings that use it.
            itemView.FindView(ref _primaryText, Resource.Id.primary_text);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();
            //bind the UI element to the view model using the ReactiveUI framework
            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryText.Text);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // No affects only the item view itself, so the text child can still be read by
            // accessibility services.
            ItemView.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
