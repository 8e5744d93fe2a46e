/*
 * Shows a payment method summary inside a linear layout driven by a PaymentInformationViewModel: a
 * heading, an account image and text, a card icon, and a status row with icon and message. The
 * constructor inflates the layout into this view. FindViews stores the child views in fields that
 * the other overrides share, and SetupBindings wires one-way ReactiveUI bindings from view-model
 * properties to their text, images, visibility and content description. StyleControls colours the
 * status message, and SetupAccessibility hides the inner views from accessibility services.
 * FindViews must fill the fields before the other overrides run, because each of them dereferences
 * those fields.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.CardView.Widget;
using AndroidX.Core.View;
using ReactiveUI;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Views
{
    public class PaymentInformationView : BaseLinearLayout<PaymentInformationViewModel>
    {
        /// <summary>
        /// Wraps the card icon; its visibility follows IsCreditCardInfoInvalid through
        /// IsGoneConverter.
        /// </summary>
        private CardView _paymentCardIconCardView;

        private BodyTextView _headingTextView;
        private ImageView _accountImageView;
        private Caption2TextView _accountTextView;
        private LinearLayout _accountContainer;
        private LinearLayout _paymentCardContainer;
        private ImageView _paymentMethodStatusIcon;
        private BodyTextView _paymentMethodStatusMessage;
        private LinearLayout _paymentMethodStatusContainer;

        /// <summary>
        /// Passes null attributes for creating the view from code rather than from XML.
        /// </summary>
        public PaymentInformationView(Context context)
            : this(context, null)
        {

        }

        public PaymentInformationView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            // Passing this as the root attaches the inflated views as children of this layout.
            LayoutInflater.From(context).Inflate(Resource.Layout.payment_information_view, this);
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            view.FindView(ref _headingTextView, Resource.Id.payment_method_heading_text_view);
            view.FindView(ref _accountImageView, Resource.Id.account_image_view);
            view.FindView(ref _accountTextView, Resource.Id.account_text_view);
            view.FindView(ref _accountContainer, Resource.Id.account_container);
            // The field keeps the id's view, whose ContentDescription is later bound from
            // PaymentAccessibilityText.
            view.FindView(ref _paymentCardContainer, Resource.Id.paid_with_card_view);
            view.FindView(ref _paymentMethodStatusIcon, Resource.Id.payment_method_status_icon);
            view.FindView(ref _paymentMethodStatusMessage, Resource.Id.payment_method_status_message);
            view.FindView(ref _paymentMethodStatusContainer, Resource.Id.payment_method_status_container);
            view.FindView(ref _paymentCardIconCardView, Resource.Id.payment_card_icon_cardview);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel,
                            vm => vm.Title,
                            v => v._headingTextView.Text);

            this.OneWayBind(ViewModel,
                            vm => vm.IsTitleEmpty,
                            v => v._headingTextView.Visibility,
                            null,
                            new IsGoneConverter());

            // The converter receives _accountImageView when it is constructed, so the field must
            // already be set here. The binding target is the ImageView itself rather than one of
            // its properties, and Context is passed as the conversion parameter.
            this.OneWayBind(ViewModel,
                            vm => vm.PaymentAccountImage,
                            v => v._accountImageView,
                            Context,
                            new StringToImageConverter(_accountImageView, false));

            this.OneWayBind(ViewModel,
                            vm => vm.IsCreditCardInfoInvalid,
                            v => v._paymentCardIconCardView.Visibility,
                            null,
                            new IsGoneConverter());

            this.OneWayBind(ViewModel,
                            vm => vm.SecondaryText,
                            v => v._accountTextView.Text);

            this.OneWayBind(ViewModel,
                            vm => vm.PaymentAccessibilityText,
                            v => v._paymentCardContainer.ContentDescription);

            this.OneWayBind(ViewModel,
                            vm => vm.PaymentMethodStatusText,
                            v => v._paymentMethodStatusMessage.Text);

            // Same pattern as the account image, with the converter built around the status icon
            // view.
            this.OneWayBind(ViewModel,
                            vm => vm.PaymentMethodStatusImageName,
                            v => v._paymentMethodStatusIcon,
                            Context,
                            new StringToImageConverter(_paymentMethodStatusIcon, false));

            this.OneWayBind(ViewModel,
                            vm => vm.ShowPaymentMethodStatusContainer,
                            v => v._paymentMethodStatusContainer.Visibility,
                            null,
                            new IsVisibleConverter());
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            // The colour is read once rather than bound. A later change to
            // PaymentMethodStatusTextColor does not recolour the message unless StyleControls runs
            // again.
            _paymentMethodStatusMessage.SetThemeBasedTextColorType(ViewModel.PaymentMethodStatusTextColor);
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();

            // Accessibility services skip these five views. The card container keeps its bound
            // ContentDescription from PaymentAccessibilityText.
            _headingTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            _accountImageView.ImportantForAccessibility = ImportantForAccessibility.No;
            _accountTextView.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusMessage.ImportantForAccessibility = ImportantForAccessibility.No;
            _paymentMethodStatusIcon.ImportantForAccessibility = ImportantForAccessibility.No;
        }
    }
}
