/*
 * Shows a payment's date, payment information, payment-method icon and confirmation code by
 * inflating a layout into itself and binding its child views one-way to a PaymentDetailsViewModel.
 * FindViews assigns the view fields that SetupBindings and SetupAccessibility then dereference, so
 * it must run before them. Each row's label carries the spoken description, while its value view
 * is hidden from accessibility services.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ReactiveUI;

using ZalvaTo.Lib.Core.ViewModels.Views;

using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class PaymentDetailsView : BaseLinearLayout<PaymentDetailsViewModel>
    {
        #region Fields

        private BodyTextView _paymentDateText;
        private Caption2TextView _paymentDateValue;
        private BodyTextView _accountNumberText;
        private Caption2TextView _accountNumberValue;
        private PaymentInformationView _paymentInformationView;
        private ImageView _paymentMethodIcon;
        private BodyTextView _paymentConfirmationCodeText;
        private Caption2TextView _paymentConfirmationCodeValue;
        private LinearLayout _securityCodeContainer;
        private BodyTextView _securityCodeText;
        private Caption2TextView _securityCodeValue;

        #endregion

        #region Constructors

        /// <summary>
        /// Code-created instances chain here with null attributes, so they inflate the same layout
        /// as XML-created ones.
        /// </summary>
        public PaymentDetailsView(Context context) : this(context, null)
        {
        }

        public PaymentDetailsView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated views as children of this layout,
            // which is what FindViews later searches.
            LayoutInflater.From(context).Inflate(Resource.Layout.payment_details_view, this);
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Calls the base lookup first, then fills six of the fields by resource id through ref.
        /// </summary>
        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView<BodyTextView>(ref _paymentDateText, Resource.Id.payment_date_text);
            view.FindView<Caption2TextView>(ref _paymentDateValue, Resource.Id.payment_date_value);
            view.FindView<ImageView>(ref _paymentMethodIcon, Resource.Id.payment_method_icon);
            view.FindView<PaymentInformationView>(ref _paymentInformationView, Resource.Id.payment_information_view);
            view.FindView<BodyTextView>(ref _paymentConfirmationCodeText, Resource.Id.payment_confirmation_code_text);
            view.FindView<Caption2TextView>(ref _paymentConfirmationCodeValue, Resource.Id.payment_confirmation_code_value);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PaymentDateText, v => v._paymentDateText.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentDateValue, v => v._paymentDateValue.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentDateAccessibilityText, v => v._paymentDateText.ContentDescription);
            // Hands the nested view model to the child PaymentInformationView, which does its own
            // binding for that part of the screen.
            this.OneWayBind(ViewModel, vm => vm.PaymentInformationViewModel, v => v._paymentInformationView.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeText, v => v._paymentConfirmationCodeText.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeValue, v => v._paymentConfirmationCodeValue.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentConfirmationCodeAccessibilityText, v => v._paymentConfirmationCodeText.ContentDescription);
            // Both confirmation-code views take their visibility from IsPaid through the same
            // converter, so the label and value always show or hide together.
            this.OneWayBind(ViewModel, vm => vm.IsPaid, v => v._paymentConfirmationCodeText.Visibility, null, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.IsPaid, v => v._paymentConfirmationCodeValue.Visibility, null, new IsVisibleConverter());
            // Icon visibility follows IsCreditCardInfoInvalid through a different converter than
            // the IsPaid bindings.
            this.OneWayBind(ViewModel, vm => vm.IsCreditCardInfoInvalid, v => v._paymentMethodIcon.Visibility, null, new IsGoneConverter());
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Value views are excluded so a screen reader announces each row once, through the
            // label's bound ContentDescription, rather than reading the label and value
            // separately.
            _paymentDateValue.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodIcon.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentConfirmationCodeValue.ImportantForAccessibility = ImportantForAccessibility.No;
        }
        #endregion
    }
}
