/*
 * Maps the shared text field input type to an Android input type: Number gives the numeric class,
 * every other value plain text.
 */
using Android.Text;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Utils
{
    public static class TextFieldTypeUtil
    {
        public static InputTypes DetermineTextFieldType(TextFieldInputType inputType)
        {
            return inputType == TextFieldInputType.Number ? InputTypes.ClassNumber : InputTypes.ClassText;
        }
    }
}
