/*
 * Shows a manual payment amount screen with a description, a selectable group of payment options,
 * and continue and cancel buttons whose labels and commands come from the view model. The view
 * model drives navigation through three callbacks set in SetupActions. Dismissing returns to the
 * dashboard, and continuing opens payment method selection with the chosen balance segment and
 * amount. Load completion fills in the styled description text.
 */
using Android.Views;
using ReactiveUI;
using System;

using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
	public class ManualPaymentAmountFragment : BaseFragment<ManualPaymentAmountViewModel>
	{
		private BodyTextView _manualPaymentDescriptionText;
		private SelectableGroupView _otmpSelectableView;
		private SMAPrimaryButton _otmpContinueBtn;
		private SMABorderlessButton _otmpCancelBtn;

		protected override bool DisplaysUpArrow => true;

		public static ManualPaymentAmountFragment NewInstance() => new ManualPaymentAmountFragment();

		protected override int FragmentLayout => Resource.Layout.fragment_manual_payment_amount;
		
		protected override void FindViews(View view)
		{
			base.FindViews(view);

			view.FindView(ref _manualPaymentDescriptionText, Resource.Id.manual_payment_description_text);
			view.FindView(ref _otmpSelectableView, Resource.Id.otp_selectable_view);
			view.FindView(ref _otmpContinueBtn, Resource.Id.otp_continue_btn);
			view.FindView(ref _otmpCancelBtn, Resource.Id.otp_cancel_btn);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			this.OneWayBind(ViewModel, vm => vm.PaymentOptionsGroupViewModel, v => v._otmpSelectableView.ViewModel);
			this.OneWayBind(ViewModel, vm => vm.ContinueCTAText, v => v._otmpContinueBtn.Text);
			this.OneWayBind(ViewModel, vm => vm.CancelCTAText, v => v._otmpCancelBtn.Text);

			// Visibility follows HasPaymentOptionsGroupViewModel through IsVisibleConverter,
			// separately from the binding of the group's view model.
			this.OneWayBind(ViewModel, vm => vm.HasPaymentOptionsGroupViewModel, v => v._otmpSelectableView.Visibility, new IsVisibleConverter());

			// BindCommand runs the command when the button is clicked and ties the button's
			// enabled state to whether the command can execute.
			this.BindCommand(ViewModel, vm => vm.ContinueCTA, v => v._otmpContinueBtn);
			this.BindCommand(ViewModel, vm => vm.CancelCTA, v => v._otmpCancelBtn);
		}

		protected override void SetupActions()
		{
			base.SetupActions();

			// Each assignment replaces any delegate the view model already held, so only this
			// fragment instance receives these callbacks.
			ViewModel.OnDismiss = new Action(Dismissed);

			ViewModel.OnContinue = new Action<BalanceSegment, decimal>(OnContinueToPaymentMethod);

			ViewModel.OnLoadCompleted = new Action(LoadingCompleted);
		}

		private void Dismissed()
		{
			// This uses the fragment's own StartActivity, while the continue path below starts its
			// activity through Context.
			StartActivity(DashboardActivity.ReturnIntent(Context));
		}

		private void OnContinueToPaymentMethod(BalanceSegment balanceSegment, decimal paymentAmount)
		{
			var intent = SelectPaymentMethodActivity.NewIntent(Context, balanceSegment, paymentAmount);
			Context.StartActivity(intent);
		}

		private void LoadingCompleted()
		{
			// If the view model or its description is null, the text stays as laid out, but the
			// theme color below is still applied.
			if (ViewModel != null && ViewModel.PaymentAmountDescription != null)
			{
				// The result goes to TextFormatted rather than Text, so any spans in the formatted
				// string are kept.
				_manualPaymentDescriptionText.TextFormatted = ViewModel.PaymentAmountDescription.ConstructDynamicFontString(null);
			}
			// The color is set after the text, so it applies whether or not the description was
			// replaced.
			ThemeUtil.SetThemeBasedTextColor(_manualPaymentDescriptionText, ColorResources.PrimaryTextColor);
		}
	}
}
