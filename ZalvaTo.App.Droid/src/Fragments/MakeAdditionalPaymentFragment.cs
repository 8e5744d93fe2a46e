/*
 * Drives a payment-amount entry screen for one device. The device travels through fragment
 * arguments into the view model. View-model callbacks handle navigation, focus and spoken
 * feedback, and bindings push balance text, button text and sub-view models into the views. The
 * fragment also watches its own amount field: single-character edits judged valid are passed to
 * the view model for formatting, and any other edit is reverted and announced as no change. The
 * watcher relies on BeforeTextChanged storing the previous text before OnTextChanged runs.
 */
namespace ZalvaTo.App.Droid.Fragments
{
    using Android.Content;
    using Android.OS;
    using Android.Text;
    using Android.Views;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ReactiveUI;
    using ZalvaTo.App.Droid.Activities;
    using ZalvaTo.App.Droid.Components.Buttons;
    using ZalvaTo.App.Droid.Extensions;
    using ZalvaTo.App.Droid.Utils;
    using ZalvaTo.App.Droid.Views;
    using ZalvaTo.Lib.Core.DTOs;
    using ZalvaTo.Lib.Core.Enums;
    using ZalvaTo.Lib.Core.Models;
    using ZalvaTo.Lib.Core.ViewModels.Screens;

    public class MakeAdditionalPaymentFragment : BaseFragment<MakeAdditionalPaymentViewModel>, ITextWatcher
    {
        private BaseDevice _device;

        /// <summary>
        /// Only ASCII digits, so typing '$' or '.' is rejected by the watcher, while deleting one
        /// can still pass because deletion checks the preceding character instead.
        /// </summary>
        private readonly List<char> _validCharacters;

        private BodyTextView _remainingBalanceTextview;

        private PaymentInformationView _paymentInformationView;

        private DecimalValidatableTextFieldView _amountTextfield;

        private SMAPrimaryButton _continueButton;

        /// <summary>
        /// Set by OnTextChanged and cleared by AfterTextChanged; together with the next flag it
        /// decides whether an edit is kept or reverted.
        /// </summary>
        private bool _addedCharacterIsValid;

        private bool _onlyOneCharacterAdded;

        /// <summary>
        /// Text captured in BeforeTextChanged; it is used to measure the edit, to read a deleted
        /// character and to restore the field when an edit is rejected.
        /// </summary>
        private string _oldText;

        public MakeAdditionalPaymentFragment()
        {
            // A fragment must have a public default constructor.

            _validCharacters = new List<char>()
                {
                    '0',
                    '1',
                    '2',
                    '3',
                    '4',
                    '5',
                    '6',
                    '7',
                    '8',
                    '9',
                };
        }

        public static MakeAdditionalPaymentFragment NewInstance(BaseDevice device)
        {
            var bundle = new Bundle();

            // The key is nameof(_device), which RetrieveArguments reads back, so both sides must
            // keep using the same expression.
            bundle.PutArg(nameof(_device), device);

            var fragment = new MakeAdditionalPaymentFragment
            {
                Arguments = bundle
            };

            return fragment;
        }

        #region BaseLifeCycle

        protected override bool DisplaysUpArrow => true;

        protected override int FragmentLayout => ZalvaTo.App.Droid.Resource.Layout.Sma_payment_information_main_screen;

        protected override MakeAdditionalPaymentViewModel CreateViewModel()
        {
            // _device is assigned only from the arguments in RetrieveArguments; it is still null
            // if the view model is created before that runs.
            return MakeAdditionalPaymentViewModel.NewInstance(_device);
        }

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();
            _device = Arguments.GetArg<BaseDevice>(nameof(_device));
        }

        protected override void FindViews(View view)
        {
            base.FindViews(view);

            view.FindView(ref _remainingBalanceTextview, Resource.Id.sma_make_additional_payment_current_balance);
            view.FindView(ref _amountTextfield, Resource.Id.sma_make_additional_payment_amount);
            view.FindView(ref _continueButton, Resource.Id.SMA_make_additional_payment_Continue);
            view.FindView(ref _paymentInformationView, Resource.Id.sma_make_additional_payment_account_info);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            // These callbacks let the view model start navigation, move accessibility focus back
            // to the amount field after a failed check, and speak each accepted amount change.
            ViewModel.OnContinuePayment = NavigateToContinuePayment;
            ViewModel.OnFailedPaymentAmountValidation = OnFailedPaymentAmountValidation;
            ViewModel.OnPaymentAmountUpdated = OnPaymentAmountUpdated;
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, v => v.PaymentBalanceText, v => v._remainingBalanceTextview.Text);
            this.OneWayBind(ViewModel, v => v.ContinueButtonText, v => v._continueButton.Text);
            this.OneWayBind(ViewModel, v => v.PaymentInformationViewModel, v => v._paymentInformationView.ViewModel);
            // Two-way binding, unlike the one-way bindings above it.
            this.Bind(ViewModel, v => v.PaymentAmountTextFieldViewModel, v => v._amountTextfield.ViewModel);
            this.BindCommand(ViewModel, v => v.ContinueToReviewPaymentCommand, v => v._continueButton);
        }

        protected override void SetupControls(View view)
        {
            base.SetupControls(view);
             // The fragment itself is the text watcher, so its three ITextWatcher methods below
             // run for every edit of the amount field.
             _amountTextfield.TextInputEditText.AddTextChangedListener(this);
        }

        private void NavigateToContinuePayment(PaymentMethodDTO autoPaymentMethod, decimal paymentAmount, string deviceID, string lineID, PhysicalDeviceType deviceType)
        {
            var intent = ReviewPaymentActivity.NewIntent(Context, autoPaymentMethod, paymentAmount, deviceID, lineID, deviceType);
            Context.StartActivity(intent);
        }

        private void OnFailedPaymentAmountValidation()
        {
            AccessibilityUtil.AccessibilityFocus(_amountTextfield.TextInputWrapper);
        }

        private void OnPaymentAmountUpdated(string newAmount, string alteredCharacter, bool textAdded)
        {
             // Deleting "$" or "." is reported as no deletion, while the current amount is still
             // spoken.
             if (!textAdded && (alteredCharacter == "$" || alteredCharacter == "."))
            {
                var announcement = $"No character deleted, {newAmount}";
                AccessibilityUtil.Announce(Context, announcement);
                return;
            }

            // Remaining deletions name the removed character, e.g. "3 deleted, $12".
            if (!textAdded && alteredCharacter != "$")
            {
                 var announcement = $"{alteredCharacter} deleted, {newAmount}";
                AccessibilityUtil.Announce(Context, announcement);
                return;
            }

             {
                // Additions speak the typed character followed by the new amount.
                var announcement = $"{alteredCharacter}, {newAmount}";
                AccessibilityUtil.Announce(Context, announcement);
            }
        }

        public void BeforeTextChanged(Java.Lang.ICharSequence s, int start, int count, int after)
        {
            _oldText = s.ToString();
        }

        public void OnTextChanged(Java.Lang.ICharSequence s, int start, int before, int count)
        {
            if (count == 0)
            {
                // Text was deleted
                try
                {
                    // A deletion is valid when the character just before the deletion point in the
                    // new text is a digit. Deleting at position 0 makes CharAt(-1) throw, which is
                    // treated as invalid. Example: "$123" to "$12" gives start 3 and CharAt(2) is
                    // '2', so it is valid.
                    _addedCharacterIsValid = _validCharacters.Contains(s.CharAt(start - 1));
                }
                catch (Java.Lang.IndexOutOfBoundsException)
                {
                    _addedCharacterIsValid = false;
                }

                // Confirms exactly one character went away, so deleting a multi-character
                // selection is rejected.
                _onlyOneCharacterAdded = s.ToString().Length == (_oldText.Length - 1);
            }
            else if (count == 1)
            {
                // Text was added
                _addedCharacterIsValid = _validCharacters.Contains(s.CharAt(start));
                _onlyOneCharacterAdded = true;
            }
            else
            {
                // More than one character was added or deleted at once
                _addedCharacterIsValid = false;
                _onlyOneCharacterAdded = false;
            }

            // The watcher detaches itself so that writing _oldText back into the field below does
            // not re-enter OnTextChanged; it is reattached at the end.
            _amountTextfield.TextInputEditText.RemoveTextChangedListener(this);

            if (_addedCharacterIsValid && _onlyOneCharacterAdded)
            {

                // Grab character that changed from OldText
                string alteredCharacter = count == 0 ? _oldText.Substring(start, 1) : s.ToString().Substring(start, count);
                // The length comparison gives the edit direction passed to the view model.
                bool textAdded = s.Length() > _oldText.Length;
                ViewModel.ValidatePaymentAmountFormat(s.ToString(), alteredCharacter, textAdded, false);
            }
            else
            {
                // A rejected edit is undone by restoring the captured text; then the cursor is
                // moved to the end and the unchanged value is announced.
                _amountTextfield.TextInputEditText.Text = _oldText;
                ViewModel.PaymentAmountTextFieldViewModel.OnSetTextfieldCursorFocusToEnd();
                AccessibilityUtil.Announce(Context, $"No Character Added or Deleted, {_amountTextfield.TextInputEditText.Text}");
            }

            _amountTextfield.TextInputEditText.AddTextChangedListener(this);
        }

        public void AfterTextChanged(IEditable s)
        {
            // Clears per-edit state; BeforeTextChanged refills _oldText before the next
            // OnTextChanged.
            _addedCharacterIsValid = false;
            _onlyOneCharacterAdded = false;
            _oldText = string.Empty;
        }

        #endregion
    }
}
