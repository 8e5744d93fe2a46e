/*
 * Finds the count label inside a multiline text field by walking its TextInputWrapper. It takes
 * the first direct child whose type is exactly LinearLayout, then the first child of that layout
 * whose type is exactly AppCompatTextView. If either one is not found, it returns null.
 */
using Android.Runtime;
using Android.Widget;
using AndroidX.AppCompat.Widget;
using AndroidX.Core.Widget;
using ZalvaTo.App.Droid.Views;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class MultilineValidatableTextFieldViewExtensions
    {
        public static AppCompatTextView GetCountLabel(this MultilineValidatableTextFieldView multilineTextField)
        {
            LinearLayout linearLayout = null;
            AppCompatTextView countLabel = null;

            for (int i = 0; i < multilineTextField.TextInputWrapper.ChildCount; i++)
            {
                global::Android.Views.View childView = multilineTextField.TextInputWrapper.GetChildAt(i);
                // The type comparison is exact, so subclasses of LinearLayout are not matched.
                if (childView.GetType() == typeof(LinearLayout))
                {
                    linearLayout = childView as LinearLayout;
                    break;
                }
            }

            if (linearLayout == null)
            {
                return null;
            }
            else
            {
                for (int i = 0; i < linearLayout.ChildCount; i++)
                {
                    global::Android.Views.View childView = linearLayout.GetChildAt(i);
                    // The type comparison is exact here as well, so a subclass of
                    // AppCompatTextView is skipped.
                    if (childView.GetType() == typeof(AppCompatTextView))
                    {
                        countLabel = childView as AppCompatTextView;
                        break;
                    }
                }
                if (countLabel != null)
                {
                    return countLabel;
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
