/*
 * Runs the screen where a card payment method is entered or edited. It takes a payment method DTO
 * and a selection flag from its argument bundle, builds the view model from them, binds the card,
 * billing, autopay and terms views, and points the view model's callbacks at navigation,
 * card-image and encryption handlers. A global layout listener guesses whether the soft keyboard
 * is showing, and when it goes away the focused field is checked. Card number and CVV are
 * encrypted through a JavaScript provider over a WebView that is looked up on first use. The PCI
 * dispose callback clears those fields and drops the web references.
 */
using Android.Graphics;
using Android.OS;
using Android.Views;
using Android.Views.Accessibility;
using Android.Webkit;
using Android.Widget;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Converters;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Views;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.PCI.Android.WebViewJavaScript;
using ZalvaTo.PCI.Core.Managers.Interfaces;
using ZalvaTo.PCI.Core.ViewModels.Screens;
using System;
using System.Security;
using System.Threading.Tasks;
using AndroidX.AppCompat.Widget;
using AndroidX.CardView.Widget;

namespace ZalvaTo.App.Droid.Fragments
{
    /// <summary>
    /// Implements the layout listener to track the keyboard, and IPCIDisposable so that
    /// SetupActions can register this fragment with the view model's PCI dispose manager.
    /// </summary>
    public class PaymentMethodDetailsFragment : ModalFragment<PaymentMethodDetailsViewModel>, ViewTreeObserver.IOnGlobalLayoutListener, IPCIDisposable
    {
        private View _viewContainer;

        /// <summary>
        /// Not found in FindViews but on the first EncryptPanAndCVV call; DisposeOfPCI sets it to
        /// null, so the next encryption looks it up again in _viewContainer.
        /// </summary>
        private WebView _pciWebView;

        /// <summary>
        /// Replaced with a new provider on every EncryptPanAndCVV call.
        /// </summary>
        private WebViewJSProvider _jSProvider;

        private PaymentMethodDTO _paymentMethodDTO;

        private bool _selectPaymentMethod;

        private Title2TextView _cardInfoTitle;

        private ValidatableTextFieldView _creditCardNumberField;

        private ValidatableTextFieldView _expirationDateField;

        private ValidatableTextFieldView _securityCodeField;

        private ValidatableTextFieldView _zipcodeField;

        private BodyTextView _autopayToggleTitle;

        private SwitchCompat _autopaySwitch;

        private CardView _useForAutopayToggleContainer;

        /// <summary>
        /// Created once and reused by each layout callback, which can fire often.
        /// </summary>
        private Rect _measureRect;

        /// <summary>
        /// Keeps the keyboard state from the previous layout pass, so validation runs only when the
        /// keyboard goes from visible to hidden.
        /// </summary>
        private bool _isKeyboardVisible;

        /// <summary>
        /// Tracks registration so that OnResume adds the listener at most once and
        /// RemoveLayoutListener only removes one that was added.
        /// </summary>
        private bool _listenerAdded;

        private BillingInfoView _billingInfoView;

        private Title2TextView _billingInfoHeaderText;

        private LinearLayout _paymentTermsContainer;

        private Caption2TextView _legalInfoText;

        private LinkTextView _paymentTermsLink;

        private LinkTextView _termsOfServiceLink;

        protected override bool IsScreenDismissable => false;


        public static PaymentMethodDetailsFragment NewInstance(PaymentMethodDTO paymentMethodDTO, bool selectPaymentMethod)
        {
            Bundle args = new Bundle();

            // The keys are the field names, and RetrieveArguments reads them back with the same
            // nameof keys, so a renamed field keeps both sides matched.
            args.PutArg(nameof(_paymentMethodDTO), paymentMethodDTO);
            args.PutArg(nameof(_selectPaymentMethod), selectPaymentMethod);

            var fragment = new PaymentMethodDetailsFragment();
            fragment.Arguments = args;
            return fragment;
        }


        public override void OnResume()
        {
            base.OnResume();
            // The guard keeps the layout listener from being registered again on every resume;
            // OnDestroyView or Dispose removes it.
            if (_listenerAdded == false)
            {
                View.RootView.ViewTreeObserver.AddOnGlobalLayoutListener(this);
                _listenerAdded = true;
            }
        }

        /// <summary>
        /// Builds the view model from the fields that RetrieveArguments fills, so those must be
        /// read before this runs.
        /// </summary>
        protected override PaymentMethodDetailsViewModel CreateViewModel() => PaymentMethodDetailsViewModel.NewInstance(_paymentMethodDTO, _selectPaymentMethod);
        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _paymentMethodDTO = Arguments.GetArg<PaymentMethodDTO>(nameof(_paymentMethodDTO));
            _selectPaymentMethod = Arguments.GetArg<bool>(nameof(_selectPaymentMethod));
        }
        protected override int FragmentLayout => Resource.Layout.fragment_payment_method_details;
        protected override bool DisplaysUpArrow => true;

        protected override void FindViews(View view)
        {
            base.FindViews(view);
            _viewContainer = view;
            view.FindView(ref _cardInfoTitle, Resource.Id.card_info_title);
            view.FindView(ref _creditCardNumberField, Resource.Id.credit_card_number_field);
            view.FindView(ref _expirationDateField, Resource.Id.expiration_date_field);
            view.FindView(ref _securityCodeField, Resource.Id.security_code_field);
            view.FindView(ref _zipcodeField, Resource.Id.zipcode_field);
            view.FindView(ref _autopayToggleTitle, Resource.Id.autopay_toggle_title);
            view.FindView(ref _autopaySwitch, Resource.Id.autopay_switch);
            view.FindView(ref _useForAutopayToggleContainer, Resource.Id.use_for_autopay_toggle_container);
            view.FindView(ref _billingInfoView, Resource.Id.billing_info_view);
            view.FindView(ref _billingInfoHeaderText, Resource.Id.billing_info_header_title);
            view.FindView(ref _paymentTermsContainer, Resource.Id.payment_terms_container);
            view.FindView(ref _legalInfoText, Resource.Id.legal_info_text);
            view.FindView(ref _paymentTermsLink, Resource.Id.payment_terms_link);
            view.FindView(ref _termsOfServiceLink, Resource.Id.terms_of_service_link);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.PaymentMethodDetailsTitle, (v) => v.Title);
            this.OneWayBind(ViewModel, vm => vm.CardInfoTitle, v => v._cardInfoTitle.Text);
            this.OneWayBind(ViewModel, vm => vm.BillingInfoTitle, v => v._billingInfoHeaderText.Text);
            this.OneWayBind(ViewModel, vm => vm.CreditCardNumberViewModel, v => v._creditCardNumberField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.ExpirationDateViewModel, v => v._expirationDateField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.SecurityCodeViewModel, v => v._securityCodeField.ViewModel);
            // The zip code field and the autopay switch use two-way Bind, unlike the one-way
            // bindings around them, so switch changes also write back to AutoPaySwitchEnabled.
            this.Bind(ViewModel, vm => vm.ZipCodeViewModel, v => v._zipcodeField.ViewModel);
            this.OneWayBind(ViewModel, vm => vm.UseForAutoPaySwitchTitle, v => v._autopayToggleTitle.Text);
            this.Bind(ViewModel, vm => vm.AutoPaySwitchEnabled, v => v._autopaySwitch.Checked);
            this.OneWayBind(ViewModel, vm => vm.IsEditingExistingCard, v => v._useForAutopayToggleContainer.Visibility, new IsGoneConverter());
            this.OneWayBind(ViewModel, vm => vm.UseForAutoPayAccessibilityLabel, v => v._autopaySwitch.ContentDescription);
            this.OneWayBind(ViewModel, vm => vm.BillingInfoViewModel, v => v._billingInfoView.ViewModel);
            // The same AutoPaySwitchEnabled value also shows or hides the payment terms links, so
            // the terms appear with the autopay choice.
            this.OneWayBind(ViewModel, vm => vm.AutoPaySwitchEnabled, v => v._paymentTermsContainer.Visibility, new IsVisibleConverter());
            this.OneWayBind(ViewModel, vm => vm.LegalTermsText, v => v._legalInfoText.Text);
            this.OneWayBind(ViewModel, vm => vm.PaymentTermsText, v => v._paymentTermsLink.LinkText);
            this.OneWayBind(ViewModel, vm => vm.TermsOfServiceText, v => v._termsOfServiceLink.LinkText);
            this.BindCommand(ViewModel, vm => vm.ViewAlbetoElectronicPaymentTermsCommand, v => v._paymentTermsLink);
            this.BindCommand(ViewModel, vm => vm.ViewAlbetoTermsOfServiceCommand, v => v._termsOfServiceLink);
        }

        protected override void SetupActions()
        {
            base.SetupActions();

            // Saving and dismissing after a duplicate card both go to the manage payment method
            // screen, while plain dismiss and return to dashboard both just finish the hosting
            // activity.
            ViewModel.OnSaveOrDismiss = NavigateToManagePaymentMethod;
            ViewModel.OnDuplicateCardDismiss = NavigateToManagePaymentMethod;
            ViewModel.OnDismiss = NavigateBackOneScreen;
            // Registers this fragment so the manager can call DisposeOfPCI.
            ViewModel.PciDiposeManager.ListenForPCIDisposable(this);
            ViewModel.OnEncryptPanAndCVV = EncryptPanAndCVV;
            ViewModel.OnPaymentSubmittedOnSave = OnNavigationToPaymentSubmittedScreen;
            ViewModel.OnReturnToDashboard = NavigateBackOneScreen;
            ViewModel.OnCreditCardImage = OnCreditCardImage;
            ViewModel.OnSaveEnabledUpdated = SaveButtonEnabled;
        }

        private void OnCreditCardImage()
        {
            // Starts with the generic preview, which stays when CreditCardImage is null or is not
            // one of the four brand keys.
            int figureId = Resource.Drawable.webflow_svg_preview_payment;
            if(ViewModel.CreditCardImage != null)
            {
                switch (ViewModel.CreditCardImage)
                {
                    case "payment_american_express":
                        figureId = Resource.Drawable.webflow_svg_preview_payment_amex;
                        break;
                    case "payment_visa":
                        figureId = Resource.Drawable.webflow_svg_preview_payment_visa;
                        break;
                    case "payment_mastercard":
                        figureId = Resource.Drawable.webflow_svg_preview_payment_mc;
                        break;
                    case "payment_discover":
                        figureId = Resource.Drawable.webflow_svg_preview_payment_discover;
                        break;
                }
            }
            // Shows the chosen image resized to 42 by 22 in the end-side compound drawable slot of
            // the card number input, replacing any earlier one.
            var drawable = Context.GetDrawable(figureId).SetDrawableToSize(42, 22);
            _creditCardNumberField.TextInputEditText.SetCompoundDrawablesWithIntrinsicBounds(null, null, drawable, null);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
            // The null-conditional guards the case where the switch changes while ViewModel is
            // null.
            _autopaySwitch.CheckedChange += ((sender, args) => ViewModel?.OnSwitchToggle(args.IsChecked));
            // Sets an image right away, so the card field shows the generic preview or the brand
            // already known before the view model calls back.
            OnCreditCardImage();
        }

        public void OnGlobalLayout()
        {
            if (_measureRect == null)
                _measureRect = new Rect();
            // The visible frame bottom stops at the top of the keyboard, so root height minus that
            // bottom estimates the keyboard height; for example a 2000 px root with bottom 1200
            // gives 800.
            View.RootView.GetWindowVisibleDisplayFrame(_measureRect);
            var screenHeight = View.RootView.Height;
            int keypadHeight = screenHeight - _measureRect.Bottom;

            // More than 15 percent of the root height counts as a keyboard: 800 > 300 does, while
            // a bottom of 1950 gives 50 and counts as hidden.
            if (keypadHeight > screenHeight * 0.15)
            {
                _isKeyboardVisible = true;
                // Returning here leaves the flag true, so later passes with the keyboard still up
                // do nothing.
                return;
            }
            else
            {
                // Only the change from shown to hidden validates, and only for a focused field
                // with AutomaticValidation set.
                if(_isKeyboardVisible == true)
                {
                    if(ViewModel.FocusedTextField != null)
                    {
                        if (ViewModel.FocusedTextField.AutomaticValidation)
                        {
                            ViewModel.FocusedTextField?.Validate();
                        }
                    }
                }
            }
            // Every hidden pass clears the flag, so the next show then hide runs validation again.
            _isKeyboardVisible = false;
        }

        protected override void SetupAccessibility()
        {
            base.SetupAccessibility();
            _cardInfoTitle.ImportantForAccessibility = ImportantForAccessibility.Yes;
            // The container and its title are taken out of the accessibility tree, so the switch
            // alone is announced, using the label bound from UseForAutoPayAccessibilityLabel.
            _useForAutopayToggleContainer.ImportantForAccessibility = ImportantForAccessibility.No;
            _autopayToggleTitle.ImportantForAccessibility = ImportantForAccessibility.No;
            _autopaySwitch.ImportantForAccessibility = ImportantForAccessibility.Yes;
            
            var accessibilityManager = (AccessibilityManager)Context.GetSystemService(Android.Content.Context.AccessibilityService);
            // When an accessibility service is on, tapping the container toggles the switch, which
            // then raises CheckedChange like a direct tap.
            if (accessibilityManager.IsEnabled)
            {
                _useForAutopayToggleContainer.Click += this.Click;
            }
        }

        private void Click(object sender, EventArgs e)
        {
            _autopaySwitch.Toggle();
        }
        private void NavigateBackOneScreen()
        {
            Activity.Finish();
        }

        private void NavigateToManagePaymentMethod()
        {
            var intent = ManagePaymentMethodActivity.NewIntent(Context);
            // ClearTop brings back an existing manage payment method activity and removes the
            // activities above it, instead of stacking another copy.
            intent.SetFlags(Android.Content.ActivityFlags.ClearTop);
            StartActivity(intent);
        }

        private void OnNavigationToPaymentSubmittedScreen(bool paymentSubmittedOnSave)
        {
            StartActivity(PaymentStatusActivity.NewIntent(Context, paymentSubmittedOnSave));
        }

        public override void OnDestroyView()
        {
            // Removed before base teardown, while View and its root are still reachable.
            RemoveLayoutListener();
            base.OnDestroyView();
        }

        protected override void Dispose(bool disposing)
        {
            // The listener is removed before base disposal, while View may still be reachable.
            if (disposing)
            {
                RemoveLayoutListener();
            }
            base.Dispose(disposing);
        }

        private void RemoveLayoutListener()
        {
            // Without a View there is nothing to remove the listener from, so the flag stays set;
            // once removed, clearing the flag lets OnResume add it again.
            if (_listenerAdded && View != null)
            {
                View.RootView.ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
                _listenerAdded = false;
            }
        }

        void IPCIDisposable.DisposeOfPCI()
        {
            // Clears the entered card number and security code from their inputs and drops the web
            // view and provider, so nothing here keeps the encryption objects.
            _creditCardNumberField.TextInputEditText.Text = null;
            _securityCodeField.TextInputEditText.Text = null;
            _pciWebView = null;
            _jSProvider = null;
        }

        /// <summary>
        /// Called by the view model through OnEncryptPanAndCVV; it finds the web view from the root
        /// saved in FindViews when needed, wraps it in a new provider and returns that provider's
        /// encrypted result.
        /// </summary>
        private async Task<EncryptedResults> EncryptPanAndCVV(SecureString pan, SecureString cvv)
        {
            if (_pciWebView == null)
            {
                _viewContainer.FindView(ref _pciWebView, Resource.Id.pciWebView);
            }
            _jSProvider = WebViewJSProvider.NewInstance(_pciWebView);
            var encryptedPanCvvResults = await _jSProvider.EncryptPanAndCVV(pan, cvv);
            return encryptedPanCvvResults;
        }
    }
}
