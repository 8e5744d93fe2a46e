/*
 * Configuration for one validatable text field: security, enabled state, default and placeholder
 * text, error and hint messages, colours, length limit, validation and input type, and a
 * focus-change callback.
 */
using System;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Views;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Models
{
    public class ValidatableTextFieldOptions
    {
        public bool IsSecure { get; set; }

        public bool DeleteAllValuesOnFirstFocus { get; set; }

        /// <summary>
        /// Enabled unless set otherwise.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        public string DefaultValue { get; set; }

        public string ErrorMessage { get; set; }

        public string Placeholder { get; set; }

        public string HintText { get; set; }

        /// <summary>
        /// Defaults to 10.
        /// </summary>
        public float TextInsetSize { get; set; } = 10f;

        public TextColorType ValidTextColorType { get; set; }

        public TextColorType FailedTextColorType { get; set; }

        /// <summary>
        /// Defaults to -1, so a new options object never carries 0 here.
        /// </summary>
        public int MaxEntryLength { get; set; } = -1;

        public TextInputValidationType TextFieldValidationType { get; set; } = TextInputValidationType.Default;

        public TextFieldInputType TextFieldInputType { get; set; }

        public bool AutomaticValidation { get; set; }

        /// <summary>
        /// Called with the field's view model and a bool.
        /// </summary>
        public Action<ValidatableTextFieldViewModel, bool> FocusChanged { get; set; }
    }
}
