/*
 * A row holder that shows three charge texts from a ChargesSummaryCellViewModel and presents the
 * whole row to accessibility services as one element. Its bindings are created on the first view
 * model assignment and then follow later assignments through the ViewModel property.
 */
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class ChargesSummaryCell : BaseViewHolder<ChargesSummaryCellViewModel>
    {
        private BodyTextView _primaryText;
        private BodyTextView _secondaryText;
        private BodyTextView _tertiaryText;
        private bool _hasBindings;

        public ChargesSummaryCell(View itemView) : base(itemView)
        {
            itemView.FindView(ref _primaryText, Resource.Id.textview_label);
            itemView.FindView(ref _secondaryText, Resource.Id.textview_curr_month_charges);
            itemView.FindView(ref _tertiaryText, Resource.Id.textview_last_month_charges);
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

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryText.Text);
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._secondaryText.Text);
            this.OneWayBind(ViewModel, vm => vm.TertiaryText, v => v._tertiaryText.Text);
            // Screen readers read this summary text for the row in place of the three separate
            // labels.
            this.OneWayBind(ViewModel, vm => vm.UsageSummaryAccessibilityText, v => v.ItemView.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // The row becomes the accessibility node and its labels are hidden from it, so the
            // bound content description is announced once.
            ItemView.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _primaryText.ImportantForAccessibility = ImportantForAccessibility.No;
            _secondaryText.ImportantForAccessibility = ImportantForAccessibility.No;
            _tertiaryText.ImportantForAccessibility = ImportantForAccessibility.No;
            // Setting a click listener in the base constructor makes an Android view clickable;
            // this turns that off so the row is not presented as tappable.
            ItemView.Clickable = false;
        }
    }
}
