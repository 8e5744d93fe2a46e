/*
 * Password input layout that only forwards its context, attributes and default style attribute to
 * the library password layout. It adds no fields or overrides.
 */
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.TextFields
{
    public class SMAPasswordInputLayout : KiteInputPasswordLayout
    {
        public SMAPasswordInputLayout(Context context) : base(context)
        {
        }

        public SMAPasswordInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SMAPasswordInputLayout(Context context, IAttributeSet attrs, int defStyleAttribute) : base(context,
            attrs, defStyleAttribute)
        {
        }
    }
}
