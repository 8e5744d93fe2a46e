/*
 * Binds the date header row of the record-log list to a SingleElementCellViewModel. The
 * constructor finds the header label. SetupBindings binds the label's text and content description
 * once per holder. SetupAccessibility leaves the label, not the item view, as the element a screen
 * reader reads.
 */
using System.Reactive.Concurrency;
using Android.Content;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.ViewHolders
{
    public class RecordLogCellHeader : BaseViewHolder<SingleElementCellViewModel>
    {
        /// <summary>
        /// Marked readonly, yet it is still filled through a ref argument, which C# allows only
        /// inside the constructor.
        /// </summary>
        private readonly Caption1TextView _dateHeader;
        private bool _hasBindings;

        public RecordLogCellHeader(View itemView)
            : base(itemView)
        {
            itemView.FindView(ref _dateHeader, Resource.Id.record_log_date_header);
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

            this.OneWayBind(ViewModel, vm => vm.PrimaryText, v => v._dateHeader.Text);
            // The spoken description comes from its own property, so a screen reader can announce
            // text that differs from the visible PrimaryText.
            this.OneWayBind(ViewModel, vm => vm.AccessibiltyText, v => v._dateHeader.ContentDescription);
        }

        public void CaptureAccessibilityFocus()
        {
            AccessibilityUtil.Focus(_dateHeader, true, 2000);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // Only the item view is excluded; the label keeps its default importance and carries
            // the header's description.
            ItemView.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
