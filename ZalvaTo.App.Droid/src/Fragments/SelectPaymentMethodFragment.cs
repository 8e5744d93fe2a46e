/*
 * Shows an Android screen for choosing how to pay an amount against a balance segment. NewInstance
 * stores the segment and amount in the fragment's arguments bundle, RetrieveArguments reads them
 * back into fields, and CreateViewModel builds the view model from those fields. FindViews
 * resolves the widgets, SetupBindings wires view-model commands and text to them, and SetupActions
 * hands the view model navigation callbacks. Each callback only starts an activity with an intent
 * built from the values it is given.
 */
using Android.OS;
using Android.Views;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System;

namespace ZalvaTo.App.Droid.Fragments {
    public class SelectPaymentMethodFragment : BaseFragment<SelectPaymentMethodViewModel> {

        private Title2TextView _pmsectionTitle;
        private SelectableGroupView _selectableCardView;
        private SingleElementView _addPaymentMethodView;
        private SMAPrimaryButton _continueButton;
        private SMABorderlessButton _cancelButton;
        /// <summary>
        /// Amount to pay, restored from the arguments bundle; its field name also serves as the
        /// bundle key.
        /// </summary>
        private decimal _paymentAmount;
        private BalanceSegment _balanceSegment;

        public static SelectPaymentMethodFragment NewInstance(BalanceSegment balanceSegment, decimal paymentAmount) {
            var fragment = new SelectPaymentMethodFragment {
                Arguments = new Bundle()
            };
            // Keys are built with nameof on the fields, so RetrieveArguments reads them back under
            // the same strings, and renaming a field changes both sides together.
            fragment.Arguments.PutArg(nameof(_paymentAmount), paymentAmount);
            fragment.Arguments.PutArg(nameof(_balanceSegment), balanceSegment);
            return fragment;
        }

        protected override void RetrieveArguments() {
            base.RetrieveArguments();
            // Reading from Arguments rather than constructor state lets the values come back when
            // Android recreates the fragment from its bundle.
            _paymentAmount = Arguments.GetArg<decimal>(nameof(_paymentAmount));
            _balanceSegment = Arguments.GetArg<BalanceSegment>(nameof(_balanceSegment));
        }

        protected override SelectPaymentMethodViewModel CreateViewModel() {
            // Relies on RetrieveArguments having filled both fields; otherwise the view model
            // would receive their default values.
            return SelectPaymentMethodViewModel.NewInstance(_balanceSegment, _paymentAmount);
        }

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => Resource.Layout.fragment_select_payment_method;

        protected override void FindViews(View view) {
            base.FindViews(view);
            view.FindView(ref _pmsectionTitle, Resource.Id.pmsection_title_text_view);
            view.FindView(ref _selectableCardView, Resource.Id.selectable_group_view);
            view.FindView(ref _addPaymentMethodView, Resource.Id.addpm_view);
            view.FindView(ref _continueButton, Resource.Id.button_continue);
            view.FindView(ref _cancelButton, Resource.Id.button_cancel);
        }

        protected override void SetupBindings() {
            base.SetupBindings();
            // Taps run the view model's commands; what they lead to reaches the screen through the
            // callbacks assigned in SetupActions.
            this.BindCommand(ViewModel, vm => vm.ContinueCTA, v => v._continueButton);
            this.BindCommand(ViewModel, vm => vm.CancelCTA, v => v._cancelButton);
            this.OneWayBind(ViewModel, vm => vm.SectionTitle, v => v._pmsectionTitle.Text);
            // Whole child view models are pushed into the custom views, which then render the
            // selectable list and the add row themselves.
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodsSelectableGroupViewModel, v => v._selectableCardView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.AddPaymentMethodViewModel, v => v._addPaymentMethodView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ContinueCTAText, v => v._continueButton.Text);
            this.OneWayBind(ViewModel, vm => vm.CancelCTAText, v => v._cancelButton.Text);
        }

        protected override void SetupActions() {
            base.SetupActions();
            // Plain assignment replaces any earlier handler, so this fragment is the only receiver
            // of these events.
            ViewModel.OnAddPaymentSelected = NavigateToPaymentMethodDetails;
            ViewModel.OnContinueToReviewPayment = NavigateToReviewPayment;
            ViewModel.OnDismiss = ReturnToDashboard;
            ViewModel.OnManagePaymentMethods = ManagePaymentMethods;
        }

        private void NavigateToPaymentMethodDetails(PaymentMethodDTO paymentMethod) {
            StartActivity(PaymentMethodDetailsActivity.NewIntent(Context, paymentMethod, true));
        }

        private void NavigateToReviewPayment(BalanceSegment balanceSegment, PaymentMethodDTO paymentMethod, decimal paymentAmount) {
            // Segment, method and amount come from the view model's call, not from this fragment's
            // own fields.
            StartActivity(ReviewStatementPaymentActivity.NewIntent(Context, balanceSegment, paymentMethod, paymentAmount));
        }

        private void ReturnToDashboard() {
            // Uses the dashboard's return intent instead of finishing this fragment, so dismissing
            // leads back to the dashboard.
            StartActivity(DashboardActivity.ReturnIntent(Context));
        }

        [Obsolete("Remove this feature flag line at some point after 5.5.0 release. This feature flag is for the sole purpose of getting AAA complete before release.")]
        private void ManagePaymentMethods() {
            StartActivity(ManagePaymentMethodActivity.NewIntent(Context));
        }
    }
}
