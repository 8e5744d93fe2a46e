/*
 * Drives a screen where the user enters a one-time payment amount toward a device's remaining
 * balance. NewInstance copies the device's balance into the instance, builds the display texts and
 * wires the continue command to a check on the amount field's text. Start then loads the auto-pay
 * payment method into PaymentInformationViewModel. While the user types, platform views call the
 * input checks and ValidatePaymentAmountFormat. ContinuePayment parses the field, checks it
 * against the balance, and either hands the payment details to OnContinuePayment or marks the
 * field as failed.
 */
using System;
using System.Reactive;
using System.Threading.Tasks;
using System.Collections.Generic;
using ReactiveUI;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class MakeAdditionalPaymentViewModel : ScreenViewModel
    {
        /// <summary>
        /// Initial field text, so the entry starts with the dollar sign that the continue check
        /// requires.
        /// </summary>
        const string _defaultDollarAmount = "$";
        BaseDevice _device;
        decimal _remainingBalance;
        /// <summary>
        /// Only used in the error text built by NewInstance; the range check in
        /// ValidatePaymentAmount passes its own literal 1.
        /// </summary>
        decimal _minValueToPay = 1.00m;
        PaymentMethodDTO _autoPaymentMethod;
        IObservable<bool> _canExecute;
        bool _amountIsValid;
        decimal _amount;
        PaymentInformationViewModel _paymentInformationViewModel;
        string _paymentErrorText;
        string _paymentMethodTitle;
        /// <summary>
        /// Resolved from the container when the instance is constructed, not injected through the
        /// constructor.
        /// </summary>
        readonly IMobilePaymentMethodService _mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();

        /// <summary>
        /// Create instances through this method rather than resolving the class directly: _device,
        /// _remainingBalance and the continue command are only set here, and ContinuePayment reads
        /// _device.
        /// </summary>
        public static MakeAdditionalPaymentViewModel NewInstance(BaseDevice device)
        {
            MakeAdditionalPaymentViewModel viewModel = DependencyContainer.Get<MakeAdditionalPaymentViewModel>();
            viewModel._remainingBalance = device.RemainingBalance;
            viewModel._device = device;

            viewModel.PaymentBalanceText = String.Format(LocalizedStrings.AdditionalPayment_BalanceText, device.LineName, device.RemainingBalance.ToAmountWithDollarSignString());
            viewModel.PaymentAmountText = LocalizedStrings.AdditionalPayment_PaymentAmount;
            viewModel.PaymentErrorText = String.Format(LocalizedStrings.AdditionalPayment_PaymentError, viewModel._minValueToPay.ToDecimalPlaces(), device.RemainingBalance.ToDecimalPlaces());
            viewModel.ContinueButtonText = LocalizedStrings.MakeAdditionalPayment_Continue;
            viewModel.PaymentMethodTitle = LocalizedStrings.AutoPay_PaymentMethod;

            // Enables the command only for text that starts with "$" and has at least one more
            // character. The default "$" keeps it disabled, while "$5" enables it. Whether the
            // amount is in range is checked later, in ContinuePayment.
            viewModel._canExecute =
               viewModel.WhenAnyValue(ViewModel => ViewModel.PaymentAmountTextFieldViewModel.TextValue, (text) =>
               {
                   bool isNotEmpty = !string.IsNullOrWhiteSpace(text);
                   bool setValidText = text.StartsWith("$", StringComparison.OrdinalIgnoreCase);
                   bool hasCorrectLength = text.Length >= 2;
                   return isNotEmpty && setValidText && hasCorrectLength;
               });

            viewModel.ContinueToReviewPaymentCommand = ReactiveCommand.Create(viewModel.ContinuePayment, viewModel._canExecute);
            return viewModel;
        }

        public MakeAdditionalPaymentViewModel() : base()
        {
            ScreenTitle = LocalizedStrings.MakeAdditionalPayment_Title;
            // Created here so that it exists before NewInstance observes its TextValue; its
            // 8-character limit matches PaymentAmountLengthIsValid.
            PaymentAmountTextFieldViewModel = new ValidatableTextFieldViewModel(new ValidatableTextFieldOptions
            {
                Placeholder = LocalizedStrings.AdditionalPayment_PaymentAmount,
                MaxEntryLength = 8
            })
            {
                TextValue = _defaultDollarAmount
            };
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.MakeOneTimeDevicePayment.PageView;

        public override async Task Start()
        {
            await base.Start();
            await LoadData();
        }

        async Task LoadData()
        {
            // Passes PaymentMethodTitle to the new view model, so NewInstance must have set the
            // title before Start runs.
            Func<Task> action = async () =>
            {
                _autoPaymentMethod = await _mobilePaymentMethodService.GetAutoPaymentMethod();
                PaymentInformationViewModel = new PaymentInformationViewModel(PaymentMethodTitle, _autoPaymentMethod, null);
            };

            await HandleLoadData(action);
        }

        public Action<PaymentMethodDTO, decimal, string, string, PhysicalDeviceType> OnContinuePayment { set; get; }
        public Action<string, string, bool> OnPaymentAmountUpdated { set; get; }
        public Action<string> OnUpdatePaymentTextfield { set; get; }
        public Action OnFailedPaymentAmountValidation { set; get; }
        public bool AmountIsValid
        {
            get { return _amountIsValid; }
            set { SetProperty(ref _amountIsValid, value); }
        }

        public decimal Amount
        {
            get { return _amount; }
            set { SetProperty(ref _amount, value); }
        }

        public PaymentInformationViewModel PaymentInformationViewModel
        {
            get { return _paymentInformationViewModel; }
            set { SetProperty(ref _paymentInformationViewModel, value); }
        }

        public ReactiveCommand<Unit, Unit> ContinueToReviewPaymentCommand { get; set; }
        public string ContinueButtonText { get; set; }
        public string PaymentAmountText { get; set; }
        public string PaymentBalanceText { get; set; }
        public string PaymentErrorText
        {
            get { return _paymentErrorText; }
            set
            {
                // Also raises a change for the text field view model, so bound views refresh the
                // field that shows this error.
                SetProperty(ref _paymentErrorText, value);
                NotifyPropertyChanged(nameof(PaymentAmountTextFieldViewModel));
            }
        }

        public string PaymentMethodTitle
        {
            get { return _paymentMethodTitle; }
            set { SetProperty(ref _paymentMethodTitle, value); }
        }
        public ValidatableTextFieldViewModel PaymentAmountTextFieldViewModel { get; set; }

        /// <summary>
        /// Delegates to CheckValidRange with the remaining balance and 1 as its arguments; the
        /// Convert call leaves the decimal unchanged.
        /// </summary>
        public bool ValidatePaymentAmount(decimal enteredAmount)
        {
            return Convert.ToDecimal(enteredAmount).CheckValidRange(_remainingBalance, 1);
        }

        public bool PaymentAmoutInputIsValid(string replacementText)
        {
            return CurrencyAmountUtil.PaymentAmoutInputIsValid(replacementText);
        }

        public bool PaymentAmountFormatIsValid(string textfieldText, string replacementText)
        {
            return CurrencyAmountUtil.PaymentAmountFormatIsValid(textfieldText, replacementText);
        }

        public bool PaymentAmountLengthIsValid(string textfieldText, string replacementText)
        {
            // Counts one more character when text is being inserted and none for a deletion. For
            // "$1234.5" (7 characters), typing one more gives 8 and passes; for "$1234.56", typing
            // one more would give 9 and fail.
            var resultingEntryLenth = textfieldText.Length;
            if (replacementText != String.Empty)
                resultingEntryLenth++;

            return resultingEntryLenth <= 8;
        }

        public void ValidatePaymentAmountFormat(string newAmount, string alteredCharacter, bool textAdded, bool useActionToUpdateValue)
        {
            // The corrected text is written through either the platform callback or the field's
            // TextValue. The cursor is then moved to the end, and listeners receive the corrected
            // amount plus the changed character.
            var correctedAmount = newAmount.ValidatePaymentAmountFormat();
            // On Android we need to use the action to update the value in order to have the textfield text update and move the cursor to the end correctly
            // If we set the value directly in the viewModel, the text will move to the end after typing a character
            if (useActionToUpdateValue)
            {
                OnUpdatePaymentTextfield?.Invoke(correctedAmount);
            }
            else
            {
                PaymentAmountTextFieldViewModel.TextValue = correctedAmount;
            }

            PaymentAmountTextFieldViewModel?.OnSetTextfieldCursorFocusToEnd.Invoke();
            OnPaymentAmountUpdated?.Invoke(correctedAmount, alteredCharacter, textAdded);
        }

        /// <summary>
        /// Runs through ContinueToReviewPaymentCommand. The payment method passed on is whatever
        /// LoadData stored, which stays null until the load started by Start has finished.
        /// </summary>
        void ContinuePayment()
        {
            AnalyticsManager.Track(AnalyticsConstants.EventNames.MakeOneTimeDevicePayment.MakeAdditionalPaymentContinueButtonAction_Deprecated);
            var amount = PaymentAmountTextFieldViewModel.TextValue.GetDecimalValue();
            if (ValidatePaymentAmount(amount))
            {
                OnContinuePayment?.Invoke(_autoPaymentMethod, amount, _device.DeviceId, _device.LineId, _device.PhysicalDeviceType);
            }
            else
            {
                // For an out-of-range amount, the field shows PaymentErrorText, the view is
                // notified and the error text is sent to analytics.
                PaymentAmountTextFieldViewModel.FailValidation(PaymentErrorText);
                OnFailedPaymentAmountValidation?.Invoke();
                var trackingProperties = new Dictionary<string, object>() {
                    { AnalyticsConstants.Variables.MakeOneTimeDevicePayment.AppErrorMessage, PaymentErrorText }
                };
                AnalyticsManager.Track(AnalyticsConstants.EventNames.MakeOneTimeDevicePayment.MakeAdditionalInvalidPaymentError, trackingProperties);
            }
        }
    }
}
