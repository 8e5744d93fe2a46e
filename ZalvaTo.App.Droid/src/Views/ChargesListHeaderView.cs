/*
 * Shows a charges header with a title, billing-cycle dates, and three buttons for call, text and
 * data record logs, plus two separators. The constructor inflates the layout into this view.
 * FindViews stores its children in fields. SetupBindings binds them one way to the view model and
 * links button taps to its commands. SetupAccessibility hides the separators. The last two methods
 * read those fields, so they depend on FindViews having run first.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
	public class ChargesListHeaderView : BaseLinearLayout<ChargesListHeaderViewModel>
	{
		Title2TextView _chargesTitle;
		BodyTextView _chargesCycleDates;
		LinearLayout _monthlyLogsLinearLayout;
		Button _internationalCalls;
		ButtonTextView _callsSeparator;
		Button _internationalTexts;
		ButtonTextView _textsSeparator;
		Button _internationalData;

		#region Initialization

		/// <summary>
		/// Chains to the two-argument constructor with no attributes, so both paths inflate the
		/// same layout.
		/// </summary>
		public ChargesListHeaderView(Context context)

			: this(context, null)

		{

		}



		public ChargesListHeaderView(Context context, IAttributeSet attrs)

			: base(context, attrs)

		{

			// Passing this as the root attaches the inflated children directly to this layout.
			Inflate(context, Resource.Layout.charges_list_header_view, this);

		}



		/// <summary>
		/// Each lookup writes into its field by reference; the fields stay unset until this runs.
		/// </summary>
		protected override void FindViews(View view)

		{

			base.FindViews(view);



			view.FindView(ref _chargesTitle, Resource.Id.charges_title);

			view.FindView(ref _chargesCycleDates, Resource.Id.charges_cycle_dates);

			view.FindView(ref _monthlyLogsLinearLayout, Resource.Id.monthly_logs_linear_layout);

			view.FindView(ref _internationalCalls, Resource.Id.international_calls);

			view.FindView(ref _callsSeparator, Resource.Id.calls_separator);

			view.FindView(ref _internationalTexts, Resource.Id.international_texts);

			view.FindView(ref _textsSeparator, Resource.Id.texts_separator);

			view.FindView(ref _internationalData, Resource.Id.international_data);

		}



		protected override void SetupBindings()

		{

			base.SetupBindings();



			this.OneWayBind(ViewModel, vm => vm.Title, v => v._chargesTitle.Text);

			this.OneWayBind(ViewModel, vm => vm.BillingCycleText, v => v._chargesCycleDates.Text);

			// Each button's visibility follows its own Has flag through IsVisibleConverter.
			this.OneWayBind(ViewModel, vm => vm.HasCalls, v => v._internationalCalls.Visibility, null, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.CallsText, v => v._internationalCalls.Text);

			this.BindCommand(ViewModel, vm => vm.ShowCallRecordLogs, v => v._internationalCalls);

			// Separator visibility uses separate flags, so a separator can be hidden while its
			// neighbouring buttons show.
			this.OneWayBind(ViewModel, vm => vm.HasCallsSeparator, v => v._callsSeparator.Visibility, null, new IsVisibleConverter());

			// Both separators share RecordLogSeparatorText, so they always show the same text.
			this.OneWayBind(ViewModel, vm => vm.RecordLogSeparatorText, v => v._callsSeparator.Text);



			this.OneWayBind(ViewModel, vm => vm.HasMessages, v => v._internationalTexts.Visibility, null, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.MessagesText, v => v._internationalTexts.Text);

			this.BindCommand(ViewModel, vm => vm.ShowTextRecordLogs, v => v._internationalTexts);

			this.OneWayBind(ViewModel, vm => vm.HasMessagesSeparator, v => v._textsSeparator.Visibility, null, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.RecordLogSeparatorText, v => v._textsSeparator.Text);



			this.OneWayBind(ViewModel, vm => vm.HasData, v => v._internationalData.Visibility, null, new IsVisibleConverter());

			this.OneWayBind(ViewModel, vm => vm.DataText, v => v._internationalData.Text);

			this.BindCommand(ViewModel, vm => vm.ShowDataRecordLogs, v => v._internationalData);

		}

		#endregion




		protected override void SetupAccessibility()

		{

			base.SetupAccessibility();



			// Screen readers skip the separators, but they stay visible on screen.
			_callsSeparator.ImportantForAccessibility = ImportantForAccessibility.No;

			_textsSeparator.ImportantForAccessibility = ImportantForAccessibility.No;

		}



	}
}
