/*
 * Configures an edit-field screen with its title, hint, current value, error text, masking flag
 * and input type, plus two optional callbacks for closing and saving.
 */
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Models
{
    public class EditFieldOptions
    {
        /// <summary>
        /// isSecure defaults to false and inputType to PlainText; the four strings are stored as
        /// passed, null included.
        /// </summary>
        public EditFieldOptions(string screenTitle, string hintText, string existingValue, string errorMessage, bool isSecure = false, TextFieldInputType inputType = TextFieldInputType.PlainText)
        {
            ScreenTitle = screenTitle;
            HintText = hintText;
            ExistingValue = existingValue;
            ErrorMessage = errorMessage;
            IsSecure = isSecure;
            InputType = inputType;
        }

        /// <summary>
        /// Both callbacks start null and the constructor never sets them, so invokers must check
        /// them.
        /// </summary>
        public Action OnCloseDismissed { get; set; } = null;
        public Action OnSaveDismissed { get; set; } = null;
        public bool IsSecure { get; set; }
        public string ScreenTitle { get; set; }
        public string HintText { get; set; }
        public string ExistingValue { get; set; }
        public string ErrorMessage { get; set; }
        public TextFieldInputType InputType { get; set; } 
    }
}
