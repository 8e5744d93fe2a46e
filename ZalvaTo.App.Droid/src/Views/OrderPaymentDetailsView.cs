/*
 * Shows an order's payment details: an account number row, a payment confirmation code row and a
 * nested payment information view. FindViews caches the child views from the inflated layout.
 * SetupBindings pushes text, spoken labels and the nested view model into them. SetupAccessibility
 * exposes the two row containers to screen readers. Both of these use the cached fields, so
 * FindViews must run before them.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class OrderPaymentDetailsView : BaseLinearLayout<OrderPaymentDetailsViewModel>
    {
        /// <summary>
        /// Label and value for the account number row, held inside _accountNumberContainer.
        /// </summary>
        ButtonTextView _accountNumberText;
        Caption1TextView _accountNumberValue;

        PaymentInformationView _paymentInformationView;

        ButtonTextView _paymentConfirmationCodeText;
        Caption1TextView _paymentConfirmationCodeValue;

        LinearLayout _accountNumberContainer;
        LinearLayout _paymentConfirmationCodeContainer;

        public OrderPaymentDetailsView(Context context) : this(context, null)
        {
        }

        public OrderPaymentDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            LayoutInflater.From(context).Inflate(Resource.Layout.order_payment_details_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _accountNumberText, Resource.Id.account_number_text);
            view.FindView(ref _accountNumberValue, Resource.Id.account_nunmber_value);

            view.FindView(ref _paymentInformationView, Resource.Id.payment_information_view);

            view.FindView(ref _paymentConfirmationCodeText, Resource.Id.payment_confirmation_code_text);
            view.FindView(ref _paymentConfirmationCodeValue, Resource.Id.payment_confirmation_code_value);

            view.FindView(ref _accountNumberContainer, Resource.Id.account_number_container);
            view.FindView(ref _paymentConfirmationCodeContainer, Resource.Id.payment_confirmation_code_container);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            // Passes the nested view its own view model taken from this one, so it renders payment
            // information without separate wiring.
            this.OneWayBind(ViewModel, vm => vm.PaymentInformationViewModel, v => v._paymentInformationView.ViewModel);

            this.OneWayBind(ViewModel, vm => vm.AccountNumberText, v => v._accountNumberText.Text);
            this.OneWayBind(ViewModel, vm => vm.AccountNumberValue, v => v._accountNumberValue.Text);

            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeText, v => v._paymentConfirmationCodeText.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeValue, v => v._paymentConfirmationCodeValue.Text);

            // The spoken labels go on the row containers rather than on the text views, so a
            // screen reader can announce a whole row with one label.
            this.OneWayBind(ViewModel, vm => vm.AccountNumberAccessibilityLabel, v => v._accountNumberContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeAccessibilityLabel, v => v._paymentConfirmationCodeContainer.ContentDescription);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // The containers have no text of their own. Marking them important lets screen readers
            // stop on them and speak the content descriptions bound in SetupBindings.
            _accountNumberContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
            _paymentConfirmationCodeContainer.ImportantForAccessibility = ImportantForAccessibility.Yes;
        }
    }
}
