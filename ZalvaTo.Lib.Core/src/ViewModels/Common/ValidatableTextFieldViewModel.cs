using System;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using Xamarin.Essentials;

namespace ZalvaTo.Lib.Core.ViewModels.Common
{
    /// <summary>
    /// Validatable text field view model.
    /// </summary>
    public class ValidatableTextFieldViewModel : BaseViewModel
    {
        private bool _deleteAllValuesOnFirstFocus;
        private readonly string _errorMessage;
        private readonly TextColorType _failedtextColorType;
        private readonly TextColorType _validtextColorType;
        private readonly IDeviceManager _deviceManager;
        private bool _hasFailedValidationn;
        private bool _hasPassedValidation;
        private bool _isEnabled;
        private bool _isSecure;
        private bool _isTextValid;
        private float _textInsetSize;
        private string _accessibilityLabel;
        private string _accessibilityDescription;
        private string _placeholderText;
        private string _textCountMessage;
        private string _textCountAccessibilityMessage;
        private string _textValue;
        private string _validationFailMessage;
        private string _hintTextMessage;
        private TextColorType _countMessageLabelColor;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValidatableTextFieldViewModel"/> class.
        /// </summary>
        /// <param name="validatableTextFieldOptions">Validatable text field options.</param>
        /// <param name="onTextChanged">On text changed.</param>
        public ValidatableTextFieldViewModel(ValidatableTextFieldOptions validatableTextFieldOptions, Action onTextChanged = null)
        {
            _deviceManager = DependencyContainer.Get<IDeviceManager>();
            _errorMessage = validatableTextFieldOptions.ErrorMessage;
            _validtextColorType = validatableTextFieldOptions.ValidTextColorType;
            _failedtextColorType = validatableTextFieldOptions.FailedTextColorType;

            // Subscribed before TextValue is set below, so the handler already fires once during
            // construction for the default value.
            OnTextChanged += onTextChanged;

            IsEnabled = validatableTextFieldOptions.IsEnabled;
            IsSecure = validatableTextFieldOptions.IsSecure;
            TextInsetSize = validatableTextFieldOptions.TextInsetSize;
            MaxEntryLength = validatableTextFieldOptions.MaxEntryLength;

            AccessibilityDescription = validatableTextFieldOptions.Placeholder;
            PlaceholderText = validatableTextFieldOptions.Placeholder;
            TextValue = validatableTextFieldOptions.DefaultValue;
            // With a null default, TextValue has already turned it into an empty string, so the
            // count starts at "0/max". Leading spaces are not counted.
            TextCountMessage = TextValue?.TrimStart().Length + "/" + MaxEntryLength.ToString();
            TextCountAccessibilityMessage = string.Format(LocalizedStrings.CharacterCountAccessibilityText, TextValue?.TrimStart().Length, MaxEntryLength.ToString());

            TextFieldInputType = validatableTextFieldOptions.TextFieldInputType;

            ValidationType = validatableTextFieldOptions.TextFieldValidationType;
            // Must be set before any later TextValue assignment, since the setter reads it; during
            // the TextValue assignment above it is still false.
            AutomaticValidation = validatableTextFieldOptions.AutomaticValidation;
            HintTextMessage = validatableTextFieldOptions.HintText;
            OnFocusChanged = validatableTextFieldOptions.FocusChanged;
            _deleteAllValuesOnFirstFocus = validatableTextFieldOptions.DeleteAllValuesOnFirstFocus;

            // Fields without validation count as passed from the start, so forms that check
            // HasPassedValidation are not blocked by them.
            if (ValidationType == TextInputValidationType.None)
            {
                // If there is no validation, then this field automatically passes Validation
                HasPassedValidation = true;
            }

            if (ValidationType != TextInputValidationType.None && AutomaticValidation)
            {
                // Validate may put the field into its failed state; clearing it right away keeps
                // the pass/fail result without showing an error before the user types.
                HasPassedValidation = Validate();
                ClearFailedValidationState();
            }
        }

        public Action OnSetTextfieldCursorFocusToEnd { get; set; }

        public Action OnTextChanged { get; set; }

        public Action OnMaxTextLength { get; set; }

        public Action OnUpdateScreenFocus { get; set; }

        public Action<ValidatableTextFieldViewModel, bool> OnFocusChanged { get; set; }

        public TextInputValidationType ValidationType { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance has automatic validation.
        /// </summary>
        /// <value><c>true</c> if this instance has automatic validation; otherwise, <c>false</c>.</value>
        public bool AutomaticValidation { get; private set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether this instance has failed validation.
        /// </summary>
        /// <value><c>true</c> if this instance has failed validation; otherwise, <c>false</c>.</value>
        public bool HasFailedValidation
        {
            get
            {
                return _hasFailedValidationn;
            }

            set
            {
                SetProperty(ref _hasFailedValidationn, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has passed validation.
        /// </summary>
        /// <value><c>true</c> if this instance has passed validation; otherwise, <c>false</c>.</value>
        public bool HasPassedValidation
        {
            get
            {
                return _hasPassedValidation;
            }

            set
            {
                SetProperty(ref _hasPassedValidation, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ValidatableTextFieldViewModel"/> is enabled.
        /// </summary>
        /// <value><c>true</c> if is enabled; otherwise, <c>false</c>.</value>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }

            private set
            {
                SetProperty(ref _isEnabled, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether textfield instance as secure.
        /// </summary>
        /// <value><c>true</c> if this instance is secure; otherwise, <c>false</c>.</value>
        public bool IsSecure
        {
            get
            {
                return _isSecure;
            }

            private set
            {
                SetProperty(ref _isSecure, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this textfield instance text is valid.
        /// </summary>
        /// <value><c>true</c> if this instance is text valid; otherwise, <c>false</c>.</value>
        public bool IsTextValid
        {
            get
            {
                return _isTextValid;
            }

            private set
            {
                SetProperty(ref _isTextValid, value);
            }
        }

        /// <summary>
        /// Gets or sets the text inset size to be applied to the entry.
        /// </summary>
        /// <value>The size of the text inset.</value>
        public float TextInsetSize
        {
            get
            {
                return _textInsetSize;
            }

            private set
            {
                SetProperty(ref _textInsetSize, value);
            }
        }

        /// <summary>
        /// Gets or sets the len of the max entry.
        /// </summary>
        /// <value>The length of the max entry.</value>
        public int MaxEntryLength { get; set; }

        /// <summary>
        /// Gets or sets the accessibility label.
        /// </summary>
        /// <value>The accessibility label.</value>
        public string AccessibilityLabel
        {
            get
            {
                return _accessibilityLabel;
            }

            set
            {
                SetProperty(ref _accessibilityLabel, value);
            }
        }

        /// <summary>
        /// Gets or sets the accessibility description.
        /// This will get reset to the placeholder if validation succeeds
        /// </summary>
        /// <value>The accessibility description.</value>
        public string AccessibilityDescription
        {
            get
            {
                return _accessibilityDescription;
            }

            set
            {
                SetProperty(ref _accessibilityDescription, value);
            }
        }

        /// <summary>
        /// Gets or sets the placeholder/hint text.
        /// </summary>
        /// <value>The placeholder text.</value>
        public string PlaceholderText
        {
            get
            {
                return _placeholderText;
            }

            set
            {
                SetProperty(ref _placeholderText, value);
            }
        }

        /// <summary>
        /// Gets the text count message.
        /// </summary>
        /// <value>The text count message.</value>
        public string TextCountMessage
        {
            get
            {
                return _textCountMessage;
            }

            private set
            {
                SetProperty(ref _textCountMessage, value);
            }
        }

        /// <summary>
        /// Gets the text count accessibility message.
        /// </summary>
        /// <value>The text count accessibility message.</value>
        public string TextCountAccessibilityMessage
        {
            get
            {
                return _textCountAccessibilityMessage;
            }

            private set
            {
                SetProperty(ref _textCountAccessibilityMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets the text value.
        /// </summary>
        /// <value>The text value.</value>
        public string TextValue
        {
            get
            {
                return _textValue;
            }

            set
            {
                // Null is stored as empty, so the Trim and TrimStart calls below and in
                // UpdateTextCountState never see null.
                SetProperty(ref _textValue, value ?? string.Empty);
                // Raised again even when SetProperty saw no change, so bindings refresh for the
                // same text too.
                NotifyPropertyChanged(nameof(TextValue));

                // Any typing removes an earlier error message; the error shows again only when
                // Validate or FailValidation is called.
                ClearFailedValidationState();
                IsTextValid = !string.IsNullOrEmpty(_textValue.Trim());

                if (AutomaticValidation)
                {
                    // The second argument differs from the Validate path, which omits it; this
                    // sets only the pass flag and never calls FailValidation.
                    HasPassedValidation = TextInputValidationUtil.ValidateUserInput(this, true);
                }

                OnTextChanged?.Invoke();
                // Runs after OnTextChanged, so handlers still see the count and color from before
                // this edit.
                UpdateTextCountState();
            }
        }

        /// <summary>
        /// Gets or sets the validation fail message.
        /// </summary>
        /// <value>The validation fail message.</value>
        public string ValidationFailMessage
        {
            get
            {
                return _validationFailMessage;
            }

            set
            {
                SetProperty(ref _validationFailMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets the hint text message.
        /// </summary>
        /// <value>The hint text message.</value>
        public string HintTextMessage
        {
            get
            {
                return _hintTextMessage;
            }

            set
            {
                SetProperty(ref _hintTextMessage, value);
            }
        }

        /// <summary>
        /// Gets or sets the count message label color.
        /// </summary>
        /// <value>The count message label color.</value>
        public TextColorType CountMessageLabelColor
        {
            get
            {
                return _countMessageLabelColor;
            }

            private set
            {
                SetProperty(ref _countMessageLabelColor, value);
            }
        }

        /// <summary>
        /// Gets the type of the text field input.
        /// </summary>
        /// <value>The type of the text field input.</value>
        public TextFieldInputType TextFieldInputType { get; private set; }

        /// <summary>
        /// Validates based on the validation type.
        /// </summary>
        public bool Validate()
        {
            bool validationSucceded = false;

            if (ValidationType != TextInputValidationType.None)
            {
                // Perform validation
                validationSucceded = TextInputValidationUtil.ValidateUserInput(this);
                if (validationSucceded)
                {
                    PassValidation();
                }
                else
                {
                    FailValidation();
                }
            }

            return validationSucceded;
        }

        /// <summary>
        /// Passes the validation.
        /// </summary>
        public void PassValidation()
        {
            ValidationFailMessage = null;
            AccessibilityDescription = PlaceholderText;
            HasFailedValidation = false;
            HasPassedValidation = true;
        }

        /// <summary>
        /// Fails the validation.
        /// </summary>
        public void FailValidation(string validationFailMessage = null)
        {
            // An existing message is kept, so a second failure with a different message does not
            // replace it until the failed state is cleared.
            if (string.IsNullOrEmpty(ValidationFailMessage))
            {
                ValidationFailMessage = validationFailMessage ?? _errorMessage;
            }

            // Android Accessibility Quirk: Erroneous text field's ValidationFailMessage does not read on page load,
            // only when field is clicked on. Android accessibility service cannot read updated accessibilityDecription
            // unless the view is already in focus, You also can't request the view to go into focus.
            // Quicker Solution: Set AccessibilityDescription to include both the PlaceholderText and the ValidationFailMessage
            // on failure.
            if (_deviceManager.ClientType == ClientType.Android)
            {
                AccessibilityDescription = $"{PlaceholderText}, {ValidationFailMessage}";
            }

            HasFailedValidation = true;
            HasPassedValidation = false;
        }

        /// <summary>
        /// clears the currently set text value.
        /// </summary>
        public void OnClearText()
        {
            // The element name sent to analytics is the field's placeholder name.
            var analyticVars = new System.Collections.Generic.Dictionary<string, object>()
            {
                { AnalyticsConstants.Variables.Common.ElementName, PlaceholderText },
            };
            AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.Clear, analyticVars);
            TextValue = string.Empty;
        }

        /// <summary>
        /// Trims the text value.
        /// </summary>
        public void TrimText()
        {
            // Throws if TextValue is null; the setter never stores null, so this cannot occur once
            // the constructor has set a value.
            TextValue = TextValue.Trim();
        }

        /// <summary>
        /// Shows or hide is password analytic event.
        /// </summary>
        /// <param name="toggleState">Toggle state.</param>
        public void ShowOrHidePassword(bool toggleState)
        {
            var analyticVars = new System.Collections.Generic.Dictionary<string, object>()
            {
                { AnalyticsConstants.Variables.ShowOrHidePassword.ToggleState, toggleState ? AnalyticsConstants.Values.ShowOrHidePassword.ShowPassword : AnalyticsConstants.Values.ShowOrHidePassword.HidePassword },
            };
            AnalyticsManager.Track(AnalyticsConstants.EventNames.ShowOrHidePassword.ShowOrHidePasswordToggleAction, analyticVars);
        }

        /// <summary>
        /// Clears the state of the failed validation.
        /// </summary>
        private void ClearFailedValidationState()
        {
            HasFailedValidation = false;
            ValidationFailMessage = null;
            AccessibilityDescription = PlaceholderText;
        }

        private void UpdateTextCountState()
        {
            // Only leading whitespace is excluded, so "  ab " counts 3 characters.
            TextCountMessage = TextValue.TrimStart().Length + "/" + MaxEntryLength.ToString();
            TextCountAccessibilityMessage = string.Format(LocalizedStrings.CharacterCountAccessibilityText, TextValue?.TrimStart().Length, MaxEntryLength.ToString());
            // Reaching the limit counts as over, so at 10/10 the count already takes the failed
            // color.
            CountMessageLabelColor = TextValue.TrimStart().Length < MaxEntryLength ? _validtextColorType : _failedtextColorType;
        }

        /// <summary>
        /// If _deleteAllValuesOnFirstFocus is set to True
        /// On first focus of the field, the text field will clear out any placeholder values that may have been prefilled.
        /// This only happens if _deleteAllValuesOnFirstFocus is set to true to account for any unsupported scenarios.
        /// </summary>
        public void PotentiallyDeleteTextValueOnFirstFocus()
        {
            if (_deleteAllValuesOnFirstFocus)
            {
                TextValue = string.Empty;
                // Cleared once only; later focus events keep whatever the user typed.
                _deleteAllValuesOnFirstFocus = false;
            }
        }
    }
}
