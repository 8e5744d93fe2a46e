/*
 * Shows a review screen for a one-time statement payment, before the payment is submitted.
 * NewInstance puts the balance segment, payment method and amount in the argument bundle.
 * RetrieveArguments reads them back into fields, and CreateViewModel hands those fields to the
 * view model. The view model therefore gets real values only if arguments are retrieved before it
 * is created. Setup then finds the widgets, binds text and button commands, builds the payment
 * information rows and wires view model callbacks to navigation: the payment status screen after
 * paying, or the dashboard on cancel.
 */
using Android.App;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Fragments
{
	public class ReviewStatementPaymentFragment : BaseFragment<ReviewStatementPaymentViewModel>
	{
		#region Assignments
		private Title2TextView _reviewPaymentHeading;
		private BodyTextView _reviewPaymentDetails;
		private Android.Widget.LinearLayout _paymentInfoStackView;
		private Components.Buttons.SMAPrimaryButton _makePaymentButton;
		private Components.Buttons.SMABorderlessButton _cancelButton;

		private PaymentMethodDTO _currentPaymentMethod;
		private decimal _paymentAmount;
		private BalanceSegment _balanceSegment;
		#endregion


		#region Base Properties
		protected override bool DisplaysUpArrow => true;

		protected override int FragmentLayout => Resource.Layout.review_statement_payment_fragment;

		protected override ReviewStatementPaymentViewModel CreateViewModel()
			=> ReviewStatementPaymentViewModel.NewInstance(_balanceSegment, _currentPaymentMethod, _paymentAmount);
		#endregion

		#region Static
		public static ReviewStatementPaymentFragment NewInstance(BalanceSegment balanceSegment, PaymentMethodDTO currentPaymentMethod, decimal paymentAmount)
		{

			// These key strings must match the ones read in RetrieveArguments exactly, since each
			// value is looked up by key.
			var bundle = new Android.OS.Bundle()
				.PutArg("_currentPaymentMethod", currentPaymentMethod)
				.PutArg("_paymentAmount", paymentAmount)
				.PutArg("_balanceSegment", balanceSegment);

			return new ReviewStatementPaymentFragment { Arguments = bundle };
		}
		#endregion

		#region Setup
		protected override void RetrieveArguments()
		{
			_currentPaymentMethod = Arguments.GetArg<PaymentMethodDTO>("_currentPaymentMethod");
			_paymentAmount = Arguments.GetArg<decimal>("_paymentAmount");
			_balanceSegment = Arguments.GetArg<BalanceSegment>("_balanceSegment");
		}

		protected override void FindViews(Android.Views.View view)
		{
			base.FindViews(view);
			view.FindView(ref _reviewPaymentHeading, Resource.Id.review_payment_heading);
			view.FindView(ref _reviewPaymentDetails, Resource.Id.review_payment_details);
			view.FindView(ref _paymentInfoStackView, Resource.Id.payment_info_stack_view);
			view.FindView(ref _makePaymentButton, Resource.Id.review_payment_confirm_button);
			view.FindView(ref _cancelButton, Resource.Id.review_payment_cancel_button);
		}

		protected override void SetupBindings()
		{
			base.SetupBindings();

			// These bindings are one-way, so text set on these widgets elsewhere is replaced
			// whenever the bound view model property changes.
			this.OneWayBind(ViewModel, vm => vm.DescriptionTitle, v => v._reviewPaymentHeading.Text);
			this.OneWayBind(ViewModel, vm => vm.ReviewDescription, v => v._reviewPaymentDetails.Text);
			this.OneWayBind(ViewModel, vm => vm.MakePaymentCTAText, v => v._makePaymentButton.Text);
			this.OneWayBind(ViewModel, vm => vm.CancelCTAText, v => v._cancelButton.Text);
			// Each button runs its view model command; the view model then reports the outcome
			// through the callbacks set in SetupActions.
			this.BindCommand(ViewModel, vm => vm.MakePaymentCTA, v => v._makePaymentButton);
			this.BindCommand(ViewModel, vm => vm.CancelCTA, v => v._cancelButton);
		}

		protected override void SetupControls(Android.Views.View view)
		{
			base.SetupControls(view);

			// The rows are built once from the current PaymentInformationViewModels; nothing here
			// watches that collection for later changes.
			_paymentInfoStackView.GenerateStackOfPaymentInformationViews(Context, ViewModel.PaymentInformationViewModels);
		}

		protected override void SetupActions()
		{
			base.SetupActions();

			// OnMakePayment passes the payment response to PaymentStatusActivity, so the next
			// screen shows the result the view model returned.
			ViewModel.OnMakePayment = OnMakePayment;
			ViewModel.OnDismiss = ReturnToDashboard;
		}

		private void OnMakePayment(Lib.Core.Models.OneTimePaymentResponse paymentResponse)
		{
			StartActivity(PaymentStatusActivity.NewIntent(Context, paymentResponse));
		}

		//Intentional - Everything on the ReviewStatementPayment flow acts as a linear flow, cancel
		//(aka back button) cancels the transaction
		private void ReturnToDashboard()
		{
			StartActivity(DashboardActivity.ReturnIntent(Context));
		}

		#endregion
	}
}
