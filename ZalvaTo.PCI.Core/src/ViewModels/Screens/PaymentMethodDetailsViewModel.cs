/*
 * Drives the screen for adding a new card payment method or editing an existing one, optionally
 * paying an unpaid balance at the same time. NewInstance resolves the view model from the
 * container, records the card being edited (if any), registers with the PCI dispose manager and
 * builds the four validated card fields. Their validation flags combine into SaveEnabled. Start
 * loads the account balance and the default billing address to build BillingInfoViewModel. Saving,
 * entered through SaveValidate, checks the ZIP, builds a PaymentMethodDTO, has the host encrypt
 * the card number and CVV through OnEncryptPanAndCVV, then adds or updates the card and ends in
 * one of the host-supplied callbacks. The card fields are wiped whether or not the save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive;
using System.Security;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.PCI.Core.Extensions;
using ZalvaTo.PCI.Core.Managers.Interfaces;
using AnalyticsEvents = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsEvents;
using AnalyticsFeatures = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsFeatures;
using AnalyticsVariables = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsVariables;
using AnalyticsValues = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsValues;

namespace ZalvaTo.PCI.Core.ViewModels.Screens
{
    /// <summary>
    /// Acts as a modal screen (IModalViewModel) and registers itself as holding card data
    /// (IPCIDisposable), so that card fields can be cleared on request.
    /// </summary>
    public class PaymentMethodDetailsViewModel : ScreenViewModel, IPCIDisposable, IModalViewModel
    {
        private readonly IConfigurationManager _configurationManager;
        private readonly IBillingAddressManager _billingAddressManager;
        private AccountBalanceSummary _accountBalanceSummary;
        private PaymentMethodDTO _paymentMethodDTO;
        /// <summary>
        /// True when the screen was opened from a select-payment flow. After save or cancel it
        /// sends the user back to the dashboard or dismisses, instead of the manage-payment
        /// callbacks.
        /// </summary>
        private bool _selectPaymentMethod;
        /// <summary>
        /// Computed in OnSaveButtonClicked before each save attempt. It is read by
        /// AttemptAddorUpdateTask and HandleGenericErrorAlert to choose the payment-pending alert
        /// and the one-time-payment analytics.
        /// </summary>
        private bool _paymentSubmittedOnSave;
        /// <summary>
        /// Set just before a terms page opens in the web view. The next Resume then leaves the ZIP
        /// field and billing info as the user left them, and clears the flag again.
        /// </summary>
        private bool _navigateToLink;
        /// <summary>
        /// Log tag passed to Logger.Error in AttemptAddorUpdateTask.
        /// </summary>
        private readonly string TAG = typeof(PaymentMethodDetailsViewModel).Name;
        private readonly IDisposable _canSubmitDisposable;
        private readonly IObservable<bool> _canSubmitObservable;
        /// <summary>
        /// Set in NewInstance: true when no card was passed in. It decides add versus update,
        /// whether the card fields clear on first focus, whether duplicate-card handling applies,
        /// and which callback cancel uses.
        /// </summary>
        private bool _isNewPaymentMethod;
        private IMobilePaymentMethodService _paymentMethodService;
        private readonly IBillingService _billingService;
        public readonly IPCIDiposeManager PciDiposeManager;
        private BillingAddressDTO _defaultBillingAddress;
        private ValidatableTextFieldViewModel _creditCardNumberViewModel;
        private ValidatableTextFieldViewModel _expirationDateViewModel;
        private ValidatableTextFieldViewModel _securityCodeViewModel;
        private ValidatableTextFieldViewModel _zipCodeViewModel;
        private BillingInfoViewModel _billingInfoViewModel;
        private bool _isEditingExistingCard;
        private bool _saveEnabled;
        private bool _autoPaySwitchEnabled;
        private string _useForAutoPayAccessibilityLabel;

        #region View Model Constructor

        /// <summary>
        /// Dependencies come from the container through NewInstance. Per-screen state such as the
        /// card being edited is assigned only after construction, so none of it is available here.
        /// </summary>
        public PaymentMethodDetailsViewModel(IMobilePaymentMethodService paymentMethodService, IBillingService billingService, IPCIDiposeManager pciDisposeManager, IConfigurationManager configurationManager, IBillingAddressManager billingAddressManager) : base()
        {
            PciDiposeManager = pciDisposeManager;
            _paymentMethodService = paymentMethodService;
            _billingService = billingService;
            _configurationManager = configurationManager;
            _billingAddressManager = billingAddressManager;

            PaymentMethodDetailsTitle = LocalizedStrings.PaymentMethodDetails_Title;
            CardInfoTitle = LocalizedStrings.CardInfo_Title;
            NameOnCardTitle = LocalizedStrings.NameOnCard_Title;
            BillingInfoTitle = LocalizedStrings.BillingInfo_Title;
            UseForAutoPaySwitchTitle = LocalizedStrings.Use_For_AutoPay_Button;

            SaveCTAText = LocalizedStrings.Save;
            CancelCTAText = LocalizedStrings.Cancel;

            // Empties the billing address manager when the instance is created; Resume and
            // CreatePaymentMethodDTOFromUserInput later read an address from that manager.
            _billingAddressManager.ClearBillingAddress();

            // Emits whenever any of the four fields' HasPassedValidation values changes, or a
            // field view model is replaced, since the paths go through the field properties.
            _canSubmitObservable = this.WhenAnyValue( // Meets validattion
                vm => vm.CreditCardNumberViewModel.HasPassedValidation,
                vm => vm.ExpirationDateViewModel.HasPassedValidation,
                vm => vm.SecurityCodeViewModel.HasPassedValidation,
                vm => vm.ZipCodeViewModel.HasPassedValidation,
                (CardNumber, ExpDate, SecurityCode, Zip) => CardNumber && ExpDate && SecurityCode && Zip);

            // The combined value is ignored and the four flags are read again directly. Both give
            // the same AND, so Save is enabled only when all four fields validate.
            _canSubmitDisposable = _canSubmitObservable.Subscribe(_ =>
                    {
                        // Setting SaveEnabled also forwards the value to the host through
                        // OnSaveEnabledUpdated.
                        this.SaveEnabled = this.CreditCardNumberViewModel.HasPassedValidation && this.ExpirationDateViewModel.HasPassedValidation && this.SecurityCodeViewModel.HasPassedValidation && this.ZipCodeViewModel.HasPassedValidation;
                    });

            // Setup legal terms details
            LegalTermsText = LocalizedStrings.PaymentMethod_Legal_Terms;
            PaymentTermsText = LocalizedStrings.PaymentMethod_Payment_Terms;
            TermsOfServiceText = LocalizedStrings.PaymentMethod_Terms_Of_Service;
            ViewAlbetoElectronicPaymentTermsCommand = ReactiveCommand.Create(OnViewAlbetoElectronicPaymentTerms);
            ViewAlbetoTermsOfServiceCommand = ReactiveCommand.Create(OnViewAlbetoTermsOfService);
        }

        /// <summary>
        /// Releases the validation subscription when the garbage collector finalizes the instance.
        /// </summary>
        ~PaymentMethodDetailsViewModel()
        {
            _canSubmitDisposable.Dispose();
        }

        #endregion

        #region Analytics

        protected override string InitializedAnalyticsId => AnalyticsEvents.PaymentMethodDetails.PaymentMethodDetailsPageView;

        /// <summary>
        /// Navigating away is not reported as an abandonment, though the feature id and message
        /// properties are still supplied with the tuple.
        /// </summary>
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway
            => (ShouldAbandonOnNavigatingAway: false,
                FeatureAbandonId: AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon,
                AbandonmentProps: new Dictionary<string, object>() { { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay }, { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.AutoPayManagement } });

        #endregion

        /// <summary>
        /// Passing no card opens the screen for adding a new card; passing one opens it for
        /// editing. The new-card flag must be set before SetupValidatableTextfieldViewModels, which
        /// reads it. The autopay switch starts on only when an existing card is already the
        /// default.
        /// </summary>
        public static PaymentMethodDetailsViewModel NewInstance(PaymentMethodDTO paymentMethod = null, bool selectPaymentMethod = false)
        {
            var viewModel = DependencyContainer.Get<PaymentMethodDetailsViewModel>();
            viewModel._paymentMethodDTO = paymentMethod;
            viewModel._selectPaymentMethod = selectPaymentMethod;

            // Registers the instance with the PCI dispose manager. AttemptAddorUpdateTask later
            // asks that manager to dispose card data, which reaches DisposeOfPCI.
            viewModel.PciDiposeManager.ListenForPCIDisposable(viewModel);
            viewModel._isNewPaymentMethod = viewModel._paymentMethodDTO == null;
            viewModel.AutoPaySwitchEnabled = paymentMethod != null && paymentMethod.IsDefault;
            viewModel.IsEditingExistingCard = paymentMethod != null;
            viewModel.UseForAutoPayAccessibilityLabel = LocalizedStrings.Use_For_AutoPay_Button;
            viewModel.SetupValidatableTextfieldViewModels();
            // Starts with the blank card image until DetermineCreditCard sees digits it
            // recognises.
            viewModel.CreditCardImage = "payment_blank";

            return viewModel;
        }

        public ValidatableTextFieldViewModel CreditCardNumberViewModel
        {
            get => _creditCardNumberViewModel;
            set => SetProperty(ref _creditCardNumberViewModel, value);
        }

        public ValidatableTextFieldViewModel ExpirationDateViewModel
        {
            get => _expirationDateViewModel;
            set => SetProperty(ref _expirationDateViewModel, value);
        }

        public ValidatableTextFieldViewModel SecurityCodeViewModel
        {
            get => _securityCodeViewModel;
            set => SetProperty(ref _securityCodeViewModel, value);
        }

        public ValidatableTextFieldViewModel ZipCodeViewModel
        {
            get => _zipCodeViewModel;

            set => SetProperty(ref _zipCodeViewModel, value);
        }

        public BillingInfoViewModel BillingInfoViewModel
        {
            get => _billingInfoViewModel;

            set => SetProperty(ref _billingInfoViewModel, value);
        }

        /// <summary>
        /// Builds the four field view models. Replacing them raises property changes, which also
        /// re-triggers the Save validation observable.
        /// </summary>
        void SetupValidatableTextfieldViewModels()
        {
            // Both the manager and its DTO may be null; either way zip stays null and the ZIP
            // field starts empty.
            string zip = (_billingAddressManager?.GetBillingAddressDTO())?.Zip;
            // Card number accepts up to 16 digits. When editing, the field clears all its text on
            // first focus, so the stored card is never shown or partly re-edited.
            CreditCardNumberViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.CreditCardNumber_Title,
                DeleteAllValuesOnFirstFocus = !_isNewPaymentMethod,
                DefaultValue = string.Empty,
                TextFieldValidationType = TextInputValidationType.CCNumber,
                TextFieldInputType = TextFieldInputType.Number,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged,
                MaxEntryLength = 16,
            }, null)
            {
                // Runs on each text change so the card brand image tracks the digits typed.
                OnTextChanged = DetermineCreditCard,
            };

            // A maximum of 5 characters fits "MM/yy", the exact format
            // CreatePaymentMethodDTOFromUserInput parses. FormatExpDate inserts the slash.
            ExpirationDateViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.ExpirationDate_Title,
                DefaultValue = string.Empty,
                TextFieldValidationType = TextInputValidationType.CCExpDate,
                TextFieldInputType = TextFieldInputType.Number,
                AutomaticValidation = true,
                HintText = LocalizedStrings.ExpirationDate_HintText,
                FocusChanged = OnFocusChanged,
                MaxEntryLength = 5,
            }, null)
            {
                // Reformats the text as it is typed.
                OnTextChanged = FormatExpDate,
            };

            // Security code accepts up to 4 digits and, like the card number, clears on first
            // focus when editing an existing card.
            SecurityCodeViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.SecurityCode_Title,
                DeleteAllValuesOnFirstFocus = !_isNewPaymentMethod,
                DefaultValue = string.Empty,
                TextFieldValidationType = TextInputValidationType.CCSecurityCode,
                TextFieldInputType = TextFieldInputType.Number,
                AutomaticValidation = true,
                FocusChanged = OnFocusChanged,
                MaxEntryLength = 4,
            }, null);

            // The ZIP field is the only one prefilled, from the billing address manager when it
            // has a ZIP. OnSaveButtonClicked later requires it to match BillingInfoViewModel.Zip.
            ZipCodeViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.ZipCode_Tilte,
                DefaultValue = zip == null ? string.Empty : zip,
                TextFieldValidationType = TextInputValidationType.ZipCode,
                TextFieldInputType = TextFieldInputType.Number,
                AutomaticValidation = true,
                MaxEntryLength = 5,
                FocusChanged = OnFocusChanged,
            }, null);
        }

        #region Bindable Properties
        public string PaymentMethodDetailsTitle { get; set; }

        public string CardInfoTitle { get; set; }

        public string NameOnCardTitle { get; set; }

        public string BillingInfoTitle { get; set; }

        public string UseForAutoPaySwitchTitle { get; set; }

        public string SaveCTAText { get; set; }

        public string CancelCTAText { get; set; }

        /// <summary>
        /// A plain auto-property raises no change notification, so DetermineCreditCard tells the
        /// host through OnCreditCardImage after each change.
        /// </summary>
        public string CreditCardImage { get; private set; }

        public string LegalTermsText { get; set; }
        public string PaymentTermsText { get; set; }
        public string TermsOfServiceText { get; set; }

        /// <summary>
        /// Updated only when a field gains focus; losing focus leaves the last focused field in
        /// place.
        /// </summary>
        public ValidatableTextFieldViewModel FocusedTextField { get; set; }
                
        public bool IsEditingExistingCard
        {
            get => _isEditingExistingCard;
            set
            {
                SetProperty(ref _isEditingExistingCard, value);
            }
        }

        /// <summary>
        /// View Albeto Electronic Payment Terms
        /// </summary>
        public ReactiveCommand<Unit, Unit> ViewAlbetoElectronicPaymentTermsCommand { get; set; }

        /// <summary>
        /// View Albeto Terms Of Service
        /// </summary>
        public ReactiveCommand<Unit, Unit> ViewAlbetoTermsOfServiceCommand { get; set; }

        /// <summary>
        /// Invoked after a plain save without payment, or on cancel while editing an existing card.
        /// </summary>
        public Action OnSaveOrDismiss { get; set; }

        /// <summary>
        /// Passed to the select-flow duplicate-card alert as its second action.
        /// </summary>
        public Action OnDuplicateCardDismiss { get; set; }

        /// <summary>
        /// Host dismissal. Used on cancel of a new card, by the payment-pending alert outside the
        /// select flow, and by the duplicate-card alerts.
        /// </summary>
        public Action OnDismiss { get; set; }

        /// <summary>
        /// Passed to the payment-pending alert in the select flow so the user lands back on the
        /// dashboard.
        /// </summary>
        public Action OnReturnToDashboard { get; set; }

        /// <summary>
        /// Passed to the ZIP-mismatch alert.
        /// </summary>
        public Action OnReturn { get; set; }

        public Action OnEnsurePCIDisposal { get; set; }

        public Action<bool> OnPaymentSubmittedOnSave { get; set; }

        public Action OnCreditCardImage { get; set; }

        /// <summary>
        /// Host-supplied encryption of the card number and CVV. It must be set before a save,
        /// because AttemptAddorUpdateTask calls it directly. A null result is treated as a failed
        /// save.
        /// </summary>
        public Func<SecureString, SecureString, Task<EncryptedResults>> OnEncryptPanAndCVV { get; set; }
        public Action<bool> OnSaveEnabledUpdated { get; set; }

        /// <summary>
        /// Setting this always invokes OnSaveEnabledUpdated, even when the value does not change.
        /// </summary>
        public bool SaveEnabled
        {
            get => _saveEnabled;
            set
            {
                SetProperty(ref _saveEnabled, value);
                OnSaveEnabledUpdated?.Invoke(value);
            }
        }

        public bool AutoPaySwitchEnabled
        {
            get => _autoPaySwitchEnabled;
            set => SetProperty(ref _autoPaySwitchEnabled, value);
        }

        public string UseForAutoPayAccessibilityLabel
        {
            get => _useForAutoPayAccessibilityLabel;
            set => SetProperty(ref _useForAutoPayAccessibilityLabel, value);
        }
        #endregion

        #region Lifecycle

        /// <summary>
        /// Picks the manager's ZIP when it has a non-blank one, otherwise keeps the current field
        /// text. For example, a manager address with ZIP "12345" overwrites the field and rebuilds
        /// BillingInfoViewModel, while no address leaves both alone. After a terms page this whole
        /// refresh is skipped once.
        /// </summary>
        public override Task Resume()
        {
            var billingAddressDTO = _billingAddressManager?.GetBillingAddressDTO();
            String zip = billingAddressDTO == null || billingAddressDTO.Zip.IsNullOrWhiteSpace() ? ZipCodeViewModel.TextValue : billingAddressDTO?.Zip;

            if (!_navigateToLink)
            {
                ZipCodeViewModel.TextValue = zip;

                if (billingAddressDTO != null)
                {
                    BillingInfoViewModel = new BillingInfoViewModel(billingAddressDTO);
                }
            }
            else
            {
                _navigateToLink = false;
            }
            return base.Resume();
        }

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        /// <summary>
        /// Both requests start together, and WhenAll waits for both. If either fails, WhenAll
        /// rethrows, so neither field nor BillingInfoViewModel is updated.
        /// </summary>
        private async Task LoadData()
        {
            Func<Task> callback = async () =>
            {
                Task<ActivitySummaryDTO> activitySummaryTask = _billingService.GetActivitySummary();
                Task<BillingAddressDTO> defaultPaymentMethodTask = _paymentMethodService.GetDefaultPaymentBillingAddress();

                await Task.WhenAll(activitySummaryTask, defaultPaymentMethodTask);
                // Reading Result is non-blocking here because both tasks have already completed.
                _accountBalanceSummary = activitySummaryTask?.Result?.AccountBalanceSummary;
                _defaultBillingAddress = defaultPaymentMethodTask?.Result;

                // A new card shows the default payment billing address; an edited card shows its
                // own stored billing address.
                if (_paymentMethodDTO == null)
                {
                    BillingInfoViewModel = new BillingInfoViewModel(_defaultBillingAddress);
                }
                else
                {
                    BillingInfoViewModel = new BillingInfoViewModel(_paymentMethodDTO.BillingAddress);
                }
            };
            await base.HandleLoadData(callback);
        }

        #endregion

        /// <summary>
        /// Entered through SaveValidate. The save button tap is tracked before any check runs.
        /// </summary>
        private async Task OnSaveButtonClicked()
        {
            var analyticsProps = new Dictionary<string, object>
                    {
                        { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                        { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.AutoPayManagement }
                    };
                AnalyticsManager.Track(AnalyticsEvents.CommonActions.GenericSaveButtonAction, analyticsProps);

            // The typed ZIP must equal the billing info ZIP exactly; otherwise a ZIP-mismatch
            // alert is shown and nothing is saved. BillingInfoViewModel is set by LoadData or
            // Resume, and must exist by this point.
            if (ZipCodeViewModel.TextValue != BillingInfoViewModel.Zip)
            {
                string title = string.Empty;

                AlertHandler?.DisplayAlert(AnalyticsManager, title, PaymentMethodAlertsUtil.GetUnableToAddCardZIPPaymentMethodFailedAlertOptions(OnReturn, AnalyticsManager));
                return;
            }

            _paymentMethodDTO = CreatePaymentMethodDTOFromUserInput();
            // A payment goes with the save only when the balance summary shows an unpaid amount
            // above zero and the card is being set as the autopay default. For example, unpaid 50
            // with the switch on gives true; unpaid 0, switch off, or no summary gives false.
            _paymentSubmittedOnSave = _accountBalanceSummary?.Unpaid > 0 && _paymentMethodDTO.IsDefault;

            if (_paymentSubmittedOnSave)
            {
                // The save is handed to the alert as its action, so it runs only if the user
                // confirms saving and paying.
                AlertOptions alertOptions = PaymentMethodAlertsUtil.SetAutoPayAndMakePaymentAlertOptions(AttemptAddorUpdateTask, AnalyticsManager, false);
                AlertHandler?.ShowAlert(alertOptions);
                AnalyticsManager.Track(AnalyticsEvents.OTMP.ModalViewSaveAndMakePayment, analyticsProps);
            }
            else
            {
                await AttemptAddorUpdateTask();
            }
        }

        /// <summary>
        /// Runs the add or update call, then shows the result. Unless the host supplies a null
        /// encryptor, the progress HUD is dismissed and card data cleared in the finally block on
        /// every path.
        /// </summary>
        private async Task AttemptAddorUpdateTask()
        {
            if (_paymentSubmittedOnSave)
            {
                AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFeature);
            }

            ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.PaymentMethodDetails_ProgressBar);

            try
            {
                // The card number and CVV go to the encryptor as SecureStrings built from the
                // field text.
                var securePan = CreditCardNumberViewModel.TextValue.CreateSecureString();
                var secureCVV = SecurityCodeViewModel.TextValue.CreateSecureString();
                var encryptRequest = OnEncryptPanAndCVV(securePan, secureCVV);
                var encryptedResults = await encryptRequest;

                // A null encryption result is thrown as a plain Exception, so it takes the generic
                // error path below.
                if (encryptedResults == null)
                {
                    throw new Exception();
                }

                if (_isNewPaymentMethod)
                {
                    // New cards are added and existing ones updated. Each call carries its success
                    // toast text, which the failure and redirect paths below clear again.
                    await _paymentMethodService.AddPaymentMethod(PaymentMethodDTOUtil.GenerateAddPaymentMethodDTO(_paymentMethodDTO), encryptedResults, LocalizedStrings.Toast_AddedPayment);
                }
                else
                {
                    await _paymentMethodService.UpdatePaymentMethod(PaymentMethodDTOUtil.GenerateUpdatePaymentMethodDTO(_paymentMethodDTO), encryptedResults, LocalizedStrings.Toast_UpdatedPaymentMethod);
                }

                // Signals that cached payment methods are stale once the add or update has
                // returned.
                TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate);

                if (_paymentSubmittedOnSave)
                {
                    AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentComplete);

                    var analyticsProps = new Dictionary<string, object>
                    {
                        { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                        { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.AutoPayManagement }
                    };

                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, analyticsProps);

                    // In the select flow the unpaid-bills banner is dismissed for this sign-in
                    // session. The pending alert then returns to the dashboard, and the toast is
                    // dropped so that only the alert shows.
                    if (_selectPaymentMethod)
                    {
                        BannerAlertManager.DismissForThisSignInSession(BannerAlertCategoryType.UnpaidBills);
                        AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.OTMP.OTMPMethodErrorsPhase2.ModalView, PaymentMethodAlertsUtil.PaymentPending(OnReturnToDashboard, AnalyticsManager), null, true);
                        _paymentMethodService.ToastMessage = null;
                    }
                    else
                    {
                        AlertHandler?.DisplayAlert(AnalyticsManager, AnalyticsEvents.OTMP.OTMPMethodErrorsPhase2.ModalView, PaymentMethodAlertsUtil.PaymentPending(OnDismiss, AnalyticsManager), null, true);
                    }
                }
                else
                {
                    // With no payment, the select flow under the DIRECTTODASH92 flag dismisses
                    // without a toast. Every other case uses OnSaveOrDismiss.
                    if (_selectPaymentMethod && DynamicConfigManager.GetFeatureFlag(FeatureFlagType.DIRECTTODASH92))
                    {
                        _paymentMethodService.ToastMessage = null;
                        OnDismiss?.Invoke();
                    }
                    else
                    {
                        OnSaveOrDismiss?.Invoke();
                    }
                }
            }
            catch (ApiClientException apiException)
            {
                // With the flag off, every API failure gets the generic alert, which also clears
                // the toast. With it on, a duplicate card on a new-card add gets a dedicated alert
                // naming the card type and last four digits; all else gets the add/edit failure
                // alert.
                Logger.Error(TAG, "OnSaveButtonClicked's  Failed: ", apiException);

                if (!DynamicConfigManager.GetFeatureFlag(FeatureFlagType.DIRECTTODASH92))
                {
                    HandleGenericErrorAlert();
                    return;
                }
                else if ((await PaymentMethodAlertsUtil.DuplicateCard(apiException) && _isNewPaymentMethod))
                {
                    var displayedTitle = AnalyticsEvents.OTMP.ModalViewDuplicateCard;

                    var analyticsPropsFromAutoPayManagement = new Dictionary<string, object>
                        {
                            { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.AutoPayManagement },
                        };

                    var analyticsPropsFromOneTimePayment = new Dictionary<string, object>
                        {
                            { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment },
                        };

                    // The duplicate alert differs by flow: the select flow also gets
                    // OnDuplicateCardDismiss and is tracked as a failed one-time payment, while
                    // the manage flow is tracked as a failed manage-payment feature.
                    if (_selectPaymentMethod)
                    {
                        AlertHandler?.DisplayAlert(AnalyticsManager, displayedTitle, PaymentMethodAlertsUtil.GetSelectDuplicatePaymentMethodFailedAlertOptions(OnDismiss, OnDuplicateCardDismiss, _paymentMethodDTO.CardType, _paymentMethodDTO.Last4CN, AnalyticsManager), analyticsPropsFromOneTimePayment);
                        AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFailed);
                    }
                    else
                    {
                        AlertHandler?.DisplayAlert(AnalyticsManager, displayedTitle, PaymentMethodAlertsUtil.GetAddDuplicatePaymentMethodFailedAlertOptions(OnDismiss, _paymentMethodDTO.CardType, _paymentMethodDTO.Last4CN, AnalyticsManager), analyticsPropsFromAutoPayManagement);
                        AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
                    }
                }
                else
                {
                    AlertHandler?.ShowAlert(PaymentMethodAlertsUtil.GetAddOrEditPaymentMethodFailedAlertOptions(_isNewPaymentMethod, AnalyticsManager));

                    if (_paymentSubmittedOnSave)
                    {
                        AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFailed);
                    }

                    AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
                }

                // Clears the success toast set by the add or update call, after either the
                // duplicate or failure branch.
                _paymentMethodService.ToastMessage = null;
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "OnSaveButtonClicked's  Failed: ", e);
                HandleGenericErrorAlert();
            }
            finally
            {
                // Always asks the PCI dispose manager to dispose card data, so the card fields are
                // wiped after success and failure alike, then removes the progress HUD.
                PciDiposeManager?.DisposeOfAllPCI();
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        /// <summary>
        /// Used only by cancel in the select flow. It dismisses first and then still flags the
        /// payment method cache for refresh.
        /// </summary>
        private void Dismiss()
        {
            OnDismiss?.Invoke();
            TriggerCacheRefresh(CacheRefreshType.PaymentMethodsUpdate);
        }

        /// <summary>
        /// Shows the add-or-edit failure alert and records a failed one-time payment only when a
        /// payment was attempted. It always records a failed manage-payment feature and clears the
        /// pending toast.
        /// </summary>
        private void HandleGenericErrorAlert()
        {
            AlertHandler?.ShowAlert(PaymentMethodAlertsUtil.GetAddOrEditPaymentMethodFailedAlertOptions(_isNewPaymentMethod, AnalyticsManager), true);

            if (_paymentSubmittedOnSave)
            {
                AnalyticsManager?.Track(AnalyticsFeatures.OTMP.OneTimePaymentFailed);
            }

            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureFailed);
            _paymentMethodService.ToastMessage = null;
        }

        /// <summary>
        /// Entered through CloseValidate. The select flow dismisses and logs the cancel without an
        /// abandon event. Otherwise an edited card goes to OnSaveOrDismiss, a new card to
        /// OnDismiss, and an abandon event is logged too.
        /// </summary>
        private void OnCancelButtonClicked()
        {
            var analyticsProps = new Dictionary<string, object>
                    {
                        { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                        { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.AutoPayManagement }
                    };

            if(_selectPaymentMethod)
            {
                Dismiss();
                AnalyticsManager.Track(AnalyticsEvents.CommonActions.GenericCancelAction, analyticsProps);
                return;
            }

            if (!_isNewPaymentMethod)
            {
                OnSaveOrDismiss?.Invoke();
            }
            else
            {
                OnDismiss?.Invoke();
            }

            AnalyticsManager.Track(AnalyticsEvents.CommonActions.GenericCancelAction, analyticsProps);
            AnalyticsManager?.Track(AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
        }

        /// <summary>
        /// The switch value becomes IsDefault on the saved card. Together with an unpaid balance,
        /// it decides whether saving also makes a payment.
        /// </summary>
        public void OnSwitchToggle(bool enabled)
        {
            AutoPaySwitchEnabled = enabled;
            var analyticsProps = new Dictionary<string, object>
            {
                { AnalyticsVariables.OTMP.UseForAutoPayToggleState, enabled }
            };
            AnalyticsManager.Track(AnalyticsEvents.OTMP.UseCardForAutoPayToggleAction, analyticsProps);
        }

        /// <summary>
        /// Clears the card number, security code and expiration date. The ZIP and billing address
        /// are not treated as card data and are kept.
        /// </summary>
        void IPCIDisposable.DisposeOfPCI()
        {
            CreditCardNumberViewModel.TextValue = null;
            SecurityCodeViewModel.TextValue = null;
            ExpirationDateViewModel.TextValue = null;
        }

        #region Private

        /// <summary>
        /// The billing address comes from the manager first, then from the default loaded in
        /// LoadData. The country is always the localized default code. The id and type are kept
        /// from the card being edited, or 0 for a new card.
        /// </summary>
        private PaymentMethodDTO CreatePaymentMethodDTOFromUserInput()
        {
            var billingAddress = _billingAddressManager.GetBillingAddressDTO() ?? _defaultBillingAddress;

            // Last4CN takes the final four characters, for example "4111111111111111" gives
            // "1111". The expiry "MM/yy" is reparsed with the invariant culture and written back
            // as "MM/yyyy", and a blank expiry becomes an empty string.
            return new PaymentMethodDTO
            {
                PaymentMethodId = _paymentMethodDTO?.PaymentMethodId ?? 0,
                IsDefault = AutoPaySwitchEnabled,
                PaymentType = _paymentMethodDTO?.PaymentType ?? 0,
                CardType = CreditCardNumberViewModel.TextValue.GetCreditCardType(),
                Last4CN = CreditCardNumberViewModel.TextValue.Substring(CreditCardNumberViewModel.TextValue.Length - 4),
                ExpirationDate = ExpirationDateViewModel.TextValue.IsNotNullOrWhiteSpace() ? DateTime.ParseExact(ExpirationDateViewModel.TextValue, "MM/yy", CultureInfo.InvariantCulture).ToString("MM/yyyy", CultureInfo.InvariantCulture) : string.Empty,
                Token = null,
                ExpiringSoon = false,
                Expired = false,
                Available = true,
                BillingAddress = new BillingAddressDTO
                {
                    Address1 = billingAddress.Address1,
                    Address2 = billingAddress.Address2,
                    City = billingAddress.City,
                    State = billingAddress.State,
                    Zip = billingAddress.Zip,
                    Country = LocalizedStrings.CreditCard_Default_Country_Code,
                    FirstName = billingAddress.FirstName,
                    LastName = billingAddress.LastName
                }
            };
        }

        /// <summary>
        /// Only gaining focus updates FocusedTextField; a focus-lost event is ignored.
        /// </summary>
        private void OnFocusChanged(ValidatableTextFieldViewModel model, bool hasFocus)
        {
            if (hasFocus)
            {
                FocusedTextField = model;
            }
        }

        /// <summary>
        /// Runs on each text change and acts only when the text length is a multiple of 3 (with at
        /// most 5 characters, that means length 3). Typing "123" gives "12/3". Deleting "12/3" down
        /// to "12/" drops the slash, giving "12". Text such as "/12" or "1/2" is left unchanged.
        /// </summary>
        private void FormatExpDate()
        {
            var expDate = ExpirationDateViewModel?.TextValue;

            // All three checks below test the text captured here, not the value rewritten by the
            // first branch.
            if (expDate?.Length > 0 && expDate != null && (expDate.Length % 3) == 0)
            {
                if (expDate.EndsWith("/"))
                {
                    ExpirationDateViewModel.TextValue = expDate.Remove(expDate.Length - 1);
                    ExpirationDateViewModel.OnSetTextfieldCursorFocusToEnd?.Invoke();
                }
                if (expDate.StartsWith("/"))
                {
                    return;
                }
                // Inserting before the last character turns "123" into "12/3", and the cursor is
                // moved to the end after each rewrite.
                if (!expDate.EndsWith("/") && expDate.Split('/').Length < 2)
                {
                    ExpirationDateViewModel.TextValue = expDate.Insert(expDate.Length - 1, "/");
                    ExpirationDateViewModel.OnSetTextfieldCursorFocusToEnd?.Invoke();
                }
            }
        }

        /// <summary>
        /// Marks a link visit so the Resume that follows the web view keeps the user's current ZIP
        /// and billing info.
        /// </summary>
        void OnViewAlbetoElectronicPaymentTerms()
        {
            this._navigateToLink = true;
            WebHandler?.ShowNativeWebViewController(this._configurationManager.AlbetoElectronicPaymentTermsUrl);
        }

        /// <summary>
        /// Same as above for the terms of service page.
        /// </summary>
        void OnViewAlbetoTermsOfService()
        {
            this._navigateToLink = true;
            WebHandler?.ShowNativeWebViewController(this._configurationManager.AlbetoTermsOfServiceUrl);
        }

        #endregion

        #region IModalVewModel

        /// <summary>
        /// The modal shows a right-hand call to action and supplies no close or save dismissal
        /// callbacks.
        /// </summary>
        public bool HasRightCTA => true;

        public Action OnCloseDismissed => null;

        public Action OnSaveDismissed => null;

        /// <summary>
        /// Runs the whole save flow and always returns false. Closing the modal is left to the
        /// callbacks that flow invokes.
        /// </summary>
        public async Task<bool> SaveValidate()
        {
            await OnSaveButtonClicked();
            return false;
        }

        /// <summary>
        /// Runs the cancel logic and always returns false; dismissal happens through OnDismiss or
        /// OnSaveOrDismiss.
        /// </summary>
        public Task<bool> CloseValidate()
        {
            OnCancelButtonClicked();
            return Task.FromResult(false);
        }

        /// <summary>
        /// Modal tracking hooks do nothing here; save and cancel tracking happens inside the button
        /// handlers.
        /// </summary>
        public void TrackSaveSelected() { }

        public void TrackCloseSelected() { }

        public void TrackModalDismissed() { }

        /// <summary>
        /// Maps the detected brand of the current card number to an image name, falling back to the
        /// blank image for any other or undetected type. It then notifies the host through
        /// OnCreditCardImage.
        /// </summary>
        private void DetermineCreditCard()
        {
            switch ((CreditCardNumberViewModel?.TextValue).GetCreditCardType())
            {
                case CreditCardType.Visa:
                    CreditCardImage = "payment_visa";
                    break;
                case CreditCardType.MasterCard:
                    CreditCardImage = "payment_mastercard";
                    break;
                case CreditCardType.Discover:
                    CreditCardImage = "payment_discover";
                    break;
                case CreditCardType.AmericanExpress:
                    CreditCardImage = "payment_american_express";
                    break;
                default:
                    CreditCardImage = "payment_blank";
                    break;
            }

            OnCreditCardImage?.Invoke();
        }

        #endregion
    }
}
