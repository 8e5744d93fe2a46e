/*
 * Sets up a validatable text field's inner EditText for signed decimal entry. It keeps the base
 * class styling, then sets a Done action and a numeric input type on top of it.
 */
using Android.Content;
using Android.Text;
using Android.Util;
using Android.Views.InputMethods;
using Google.Android.Material.TextField;
using ZalvaTo.App.Droid.Extensions;

namespace ZalvaTo.App.Droid.Views
{
    public class DecimalValidatableTextFieldView : ValidatableTextFieldView
    {
        public DecimalValidatableTextFieldView(Context context) : base(context)
        {
        }

        public DecimalValidatableTextFieldView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void StyleControls()
        {
            base.StyleControls();
            TextInputWrapper.EditText.ImeOptions = ImeAction.Done;
            // The number class with decimal and signed flags asks for a numeric keyboard that also
            // accepts a decimal separator and a minus sign.
            TextInputWrapper.EditText.InputType = InputTypes.NumberFlagDecimal | InputTypes.ClassNumber | InputTypes.NumberFlagSigned;
            // SetRawInputType applies the same flags without replacing the EditText's
            // transformation method.
            TextInputWrapper.EditText.SetRawInputType(InputTypes.NumberFlagDecimal | InputTypes.ClassNumber | InputTypes.NumberFlagSigned);
        }
    }
}
