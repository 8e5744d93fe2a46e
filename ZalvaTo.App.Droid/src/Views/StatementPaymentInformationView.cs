/*
 * Shows payment information for a statement as an Android layout driven by a
 * PaymentInformationViewModel. The constructor inflates the layout, FindViews stores its child
 * views in fields, and SetupBindings pushes view model properties one way into those views' text,
 * images, visibility and content description. StyleControls sets the status message color once,
 * and SetupAccessibility removes the individual pieces from accessibility so the payment card
 * container's bound description can speak for them.
 */
using System.Runtime.CompilerServices;
using AndroidX.CardView.Widget;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ReactiveUI;

namespace ZalvaTo.App.Droid.Views
{
    public class StatementPaymentInformationView : BaseLinearLayout<PaymentInformationViewModel>
    {
        /// <summary>
        /// Each field is filled by FindViews and read later by the binding, styling and
        /// accessibility overrides.
        /// </summary>
        private CardView _paymentCardIconCardView;
        private Caption2TextView _headingTextView;
        private ImageView _accountImageView;
        private Caption2TextView _accountTextView;
        private LinearLayout _accountContainer;
        private LinearLayout _paymentCardContainer;
        private ImageView _paymentMethodStatusIcon;
        private Caption2TextView _paymentMethodStatusMessage;
        private LinearLayout _paymentMethodStatusContainer;
        public StatementPaymentInformationView(Context context) : this(context, null)
        {
        }

        public StatementPaymentInformationView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            // Passing this as the root attaches the inflated children directly to this layout.
            LayoutInflater.From(context)!.Inflate(Resource.Layout.statement_payment_information_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            // Each call looks up a child by resource id and assigns it through the ref parameter.
            view.FindView(ref _headingTextView, Resource.Id.statementPaymentInfoHeading);
            view.FindView(ref _accountImageView, Resource.Id.accountImageView);
            view.FindView(ref _accountTextView, Resource.Id.accountTextView);
            view.FindView(ref _accountContainer, Resource.Id.accountContainer);
            view.FindView(ref _paymentCardContainer, Resource.Id.paymentCardContainer);
            view.FindView(ref _paymentMethodStatusIcon, Resource.Id.paymentMethodStatusIconImageView);
            view.FindView(ref _paymentMethodStatusMessage, Resource.Id.paymentMethodStatusMessageTextView);
            view.FindView(ref _paymentMethodStatusContainer, Resource.Id.paymentMethodStatusContainer);
            view.FindView(ref _paymentCardIconCardView, Resource.Id.paymentCardIconCardView);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.Title, v => v._headingTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.IsTitleEmpty, v => v._headingTextView.Visibility, false, new IsGoneConverter());
            // The converter is constructed with the current value of _accountImageView, so
            // FindViews must already have assigned that field before SetupBindings runs.
            this.OneWayBind(ViewModel, vm => vm.PaymentAccountImage, v => v._accountImageView, Context, new StringToImageConverter(_accountImageView));
            this.OneWayBind(ViewModel, vm => vm.IsCreditCardInfoInvalid, v => v._paymentCardIconCardView.Visibility, false, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.SecondaryText, v => v._accountTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentAccessibilityText, v => v._paymentCardContainer.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodStatusText, v => v._paymentMethodStatusMessage.Text);
            // Like the account image, this converter takes the ImageView at construction, so the
            // field must already be set.
            this.OneWayBind(ViewModel, vm => vm.PaymentMethodStatusImageName, v => v._paymentMethodStatusIcon, Context, new StringToImageConverter(_paymentMethodStatusIcon));
            this.OneWayBind(ViewModel, vm => vm.ShowPaymentMethodStatusContainer, v => v._paymentMethodStatusContainer.Visibility, false, new IsVisibleConverter());
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            // The color is read once from ViewModel rather than bound, so a later change to
            // PaymentMethodStatusTextColor is not reflected, and ViewModel must be non-null here.
            ThemeUtil.SetThemeBasedTextColorType(_paymentMethodStatusMessage, ViewModel.PaymentMethodStatusTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            // These children are marked not important for accessibility, while
            // _paymentCardContainer and _paymentCardIconCardView are left unchanged.
            _headingTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            _accountImageView.ImportantForAccessibility = ImportantForAccessibility.No;
            _accountTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusMessage.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusIcon.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
