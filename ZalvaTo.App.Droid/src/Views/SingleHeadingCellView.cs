/*
 * Heading cell view holder that shows one line of heading text from a SingleHeadingCellViewModel.
 * The constructor looks up its controls once from the item view, the binding keeps the text
 * matched to HeadingText, and accessibility handling is attached to the enclosing layout.
 */
namespace ZalvaTo.App.Droid.Views
{
	using System.Reactive.Disposables;

	using Android.Views;
	using Android.Widget;

	using ReactiveUI;

	using ZalvaTo.App.Droid.AccessibilityDelegates;
	using ZalvaTo.App.Droid.Extensions;
	using ZalvaTo.App.Droid.ViewHolders;
	using ZalvaTo.Lib.Core.Extensions;
	using ZalvaTo.Lib.Core.ViewModels.Views;

	public class SingleHeadingCellView : BaseHeadingCellViewHolder<SingleHeadingCellViewModel>
	{
		private LinearLayout _headingLinearLayout;
		private Title2TextView _headingTitleText;

		public SingleHeadingCellView(View itemView) : base(itemView)
		{
			// The resource ids must match the cell layout; a mismatch
			// leaves the field unset and binding fails later.
			itemView.FindView(ref _headingLinearLayout, Resource.Id.heading_linear_layout);
			itemView.FindView(ref _headingTitleText, Resource.Id.heading_title_text);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			this.OneWayBind(
				ViewModel,
				vm => vm.HeadingText,
				v => v._headingTitleText.Text)
			.DisposeWith(ViewModel?.LocalDisposables);
		}

		protected override void SetupAccessibility()
		{
			base.SetupAccessibility();

			// The delegate goes on the layout rather than the text view, so it controls how the
			// whole heading row is reported.
			_headingLinearLayout.SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
		}
	}
}
