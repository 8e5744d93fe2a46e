/*
 * Styles a validatable text field for multi-line sentence input with a Done key and a character
 * counter capped by the view model's limit.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;

namespace ZalvaTo.App.Droid.Views
{
    public class MultilineValidatableTextFieldView : ValidatableTextFieldView
    {
        public MultilineValidatableTextFieldView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            TextInputWrapper.EditText.InputType = InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagMultiLine;
            TextInputWrapper.EditText.ImeOptions = ImeAction.Done;
            // The keyboard is told plain text without the multi-line flag, so it shows the Done
            // action instead of a newline key while the field still wraps text.
            TextInputWrapper.EditText.SetRawInputType(InputTypes.ClassText);
            TextInputWrapper.CounterEnabled = true;
            // Reads ViewModel here, so the view model must already be set when styling runs.
            TextInputWrapper.CounterMaxLength = ViewModel.MaxEntryLength;
        }
    }
}
