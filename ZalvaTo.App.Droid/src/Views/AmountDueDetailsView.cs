/*
 * Shows an account's amount due as a title, the amount, an optional description and a payment
 * button, all fed one way from an AmountDueDetailsViewModel. The constructor inflates the layout,
 * and FindViews stores the child controls in fields that the binding, styling and accessibility
 * steps then read. Each binding is added to the view model's LocalDisposables, so it lasts as long
 * as that collection does. Navigation stays in the view: SetupActions gives the view model two
 * callbacks that open payment screens through this view's Context.
 */
namespace ZalvaTo.App.Droid.Views
{
	using System.Reactive.Disposables;
	using System.Reactive.Linq;

	using Android.Content;
	using Android.Graphics;
	using Android.Runtime;
	using Android.Text;
	using Android.Text.Style;
	using Android.Util;
	using Android.Views;
	using Android.Widget;

	using AndroidX.RecyclerView.Widget;

	using ReactiveUI;

	using ZalvaTo.App.Droid.Activities;
	using ZalvaTo.App.Droid.Components.Buttons;
	using ZalvaTo.App.Droid.Converters;
	using ZalvaTo.App.Droid.Extensions;
	using ZalvaTo.App.Droid.Utils;
	using ZalvaTo.Lib.Core.Enums;
	using ZalvaTo.Lib.Core.Extensions;
	using ZalvaTo.Lib.Core.ViewModels.Views;

	public class AmountDueDetailsView : BaseLinearLayout<AmountDueDetailsViewModel>
	{
		private LinearLayout _billingStatmentLayout;
		private LinearLayout _balanceContainer;
		private BodyTextView _balanceTitle;
		private Title1TextView _balanceAmountValue;
		private Caption2TextView _balanceDescription;
		private SMAPrimaryButton _makePaymentButton;

		public AmountDueDetailsView(Context context) : this(context, null)
		{
		}

		public AmountDueDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			// Passing this as the root attaches the inflated children directly to this view.
			var view = LayoutInflater.From(context).Inflate(Resource.Layout.amount_due_details_view, this);
		}

		protected override void FindViews(View view)
		{
			base.FindViews(view);

			view.FindView(ref _billingStatmentLayout, Resource.Id.billingStatmentLayout);
			view.FindView(ref _balanceContainer, Resource.Id.balance_container);
			view.FindView(ref _balanceTitle, Resource.Id.balance_title);
			view.FindView(ref _balanceAmountValue, Resource.Id.balance_amount_value);
			view.FindView(ref _balanceDescription, Resource.Id.balance_description);
			view.FindView(ref _makePaymentButton, Resource.Id.make_payment_button);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			this.OneWayBind(
				ViewModel,
				vm => vm.Description,
				v => v._balanceDescription.Text)
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.Title,
				v => v._balanceTitle.Text)
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.DueAmount,
				v => v._balanceAmountValue.Text)
			.DisposeWith(ViewModel?.LocalDisposables);

			// The converter is built with the field's current reference, so FindViews must already
			// have set _balanceTitle; otherwise the converter would receive null.
			this.OneWayBind(
				ViewModel,
				vm => vm.TitleTextColor,
				v => v._balanceTitle,
				null,
				new TextColorTypeConverter(_balanceTitle))
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.DueAmountTextColor,
				v => v._balanceAmountValue,
				null,
				new TextColorTypeConverter(_balanceAmountValue))
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.BalanceAccessibilityDescription,
				v => v._balanceContainer.ContentDescription)
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.ButtonText,
				v => v._makePaymentButton.Text)
			.DisposeWith(ViewModel?.LocalDisposables);

			// IsVisibleConverter turns CanMakePayment into the button's Visibility, so the button
			// shows or hides as that value changes.
			this.OneWayBind(
				ViewModel,
				vm => vm.CanMakePayment,
				v => v._makePaymentButton.Visibility,
				null,
				new IsVisibleConverter())
			.DisposeWith(ViewModel?.LocalDisposables);

			this.OneWayBind(
				ViewModel,
				vm => vm.ShouldShowDescription,
				v => v._balanceDescription.Visibility,
				null,
				new IsVisibleConverter())
			.DisposeWith(ViewModel?.LocalDisposables);

			// Tapping the button runs MakePaymentCommand, and ReactiveUI also ties the button's
			// enabled state to the command's CanExecute.
			this.BindCommand(
				ViewModel,
				vm => vm.MakePaymentCommand,
				v => v._makePaymentButton)
			.DisposeWith(ViewModel?.LocalDisposables);
		}

		protected override void StyleControls()
		{
			base.StyleControls();

			// The span makes the whole title bold by running from 0 to Title.Length, so a title of
			// "Balance" is bold over characters 0 to 7. InclusiveInclusive lets text inserted at
			// either edge take the bold style too. The title used is the one the view model holds
			// when this method runs.
			var spannableTitle = new SpannableString(string.Format("{0}", ViewModel.Title));
			spannableTitle.SetSpan(new StyleSpan(TypefaceStyle.Bold), 0, ViewModel.Title.Length, SpanTypes.InclusiveInclusive);

			_balanceTitle.TextFormatted = spannableTitle;

			// Colors are applied once here from the current view model values, in addition to the
			// color bindings above.
			ThemeUtil.SetThemeBasedTextColorType(_balanceTitle, ViewModel.TitleTextColor);
			ThemeUtil.SetThemeBasedTextColorType(_balanceAmountValue, ViewModel.DueAmountTextColor);
		}

		protected override void SetupActions()
		{
			base.SetupActions();

			// The view model keeps these delegates, which point back to this view and its Context,
			// and calls them to start navigation.
			ViewModel.OnMakePayment = NavigateToPaymentAmountScreen;
			ViewModel.OnEditPayment = OnNavigateToEditPayment;
		}

		private void NavigateToPaymentAmountScreen()
		{
			var intent = ManualPaymentAmountActivity.NewIntent(Context);
			Context.StartActivity(intent);
		}

		private void OnNavigateToEditPayment(Lib.Core.DTOs.PaymentMethodDTO autoPaymentMethodDetails)
		{
			var intent = PaymentMethodDetailsActivity.NewIntent(Context, autoPaymentMethodDetails,true);
			Context.StartActivity(intent);
		}

		protected override void SetupAccessibility()
		{
			base.SetupAccessibility();

			// The container is read out through its bound BalanceAccessibilityDescription, while
			// the title and amount are hidden from accessibility services so they are not
			// announced a second time.
			_balanceContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
			_balanceTitle.ImportantForAccessibility = ImportantForAccessibility.No;
			_balanceAmountValue.ImportantForAccessibility = ImportantForAccessibility.No;
		}
	}
}
