/*
 * Presents one statement row in a list. The constructor looks up the row's child views once from
 * the item view. The overridden hooks bind the view model's texts and accessibility label, colour
 * the amount and date, and attach a tap handler that runs StatementSelected.
 */
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.ViewHolders;
using ZalvaTo.Lib.Core.ViewModels.Views;
using System;
using System.Linq.Expressions;
using static Android.Resource;

namespace ZalvaTo.App.Droid.Views
{
    public class StatementCellView : BaseViewHolder<StatementsCellViewModel>
    {
        private LinearLayout _cellView;
        private BodyTextView _primaryLabel;
        private BodyTextView _amountLabel;
        private Caption2TextView _descriptionLabel;
        private Caption2TextView _dateLabel;
        /// <summary>
        /// Holds the handler returned by AddTapHandler and is passed back into it on the next
        /// setup.
        /// </summary>
        private EventHandler? _cellViewHandler;
        private View _dividerLine;

        public StatementCellView(View itemView) : base(itemView)
        {
            itemView.FindView(ref _cellView, Resource.Id.cell_view);
            itemView.FindView(ref _primaryLabel, Resource.Id.primary_label);
            itemView.FindView(ref _amountLabel, Resource.Id.amount_label);
            itemView.FindView(ref _descriptionLabel, Resource.Id.description_label);
            itemView.FindView(ref _dateLabel, Resource.Id.date_label);
            itemView.FindView(ref _dividerLine, Resource.Id.divider_line);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._primaryLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.AmountText, v => v._amountLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.DescriptionText, v => v._descriptionLabel.Text);
            this.OneWayBind(ViewModel, vm => vm.DateText, v => v._dateLabel.Text);
            // The divider's visibility follows whether this is the last element, through
            // IsGoneConverter.
            this.OneWayBind(ViewModel, vm => vm.IsLastElement, v => v._dividerLine.Visibility, new IsGoneConverter());
            // The whole cell gets one accessibility description rather than one per label.
            this.OneWayBind(ViewModel, vm => vm.AccessibilityLabelPrimary, v => v._cellView.ContentDescription);
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // The colours are read once, not bound, so later changes to AmountTextColor or
            // DateTextColor take effect only if StyleControls runs again.
            _amountLabel.SetThemeBasedTextColorType(ViewModel.AmountTextColor);
            _dateLabel.SetThemeBasedTextColorType(ViewModel.DateTextColor);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // The previous handler is given along with StatementSelected, and the result is stored
            // for the next call.
            _cellViewHandler = _cellView.AddTapHandler(ViewModel.StatementSelected, _cellViewHandler);
        }
    }
}
