/*
 * Styles a validatable text field for number-only entry with a Done key, then gives it focus.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;

namespace ZalvaTo.App.Droid.Views
{
    public class NumericValidatableTextFieldView : ValidatableTextFieldView
    {
        public NumericValidatableTextFieldView(Context context, IAttributeSet attrs) :
            base(context, attrs)
        {
        }

        protected override void StyleControls()
        {
            base.StyleControls();

            TextInputWrapper.EditText.InputType = InputTypes.ClassNumber;
            TextInputWrapper.EditText.ImeOptions = ImeAction.Done;
            TextInputWrapper.EditText.SetRawInputType(InputTypes.ClassNumber);

            // Called during styling, so the field takes focus as soon as the view is set up.
            TextInputWrapper.EditText.RequestFocus();
        }
    }
}
