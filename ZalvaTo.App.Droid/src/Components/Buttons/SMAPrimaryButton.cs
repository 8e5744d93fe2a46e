/*
 * Primary-styled button that adds nothing to the library's primary button. Each constructor passes
 * its arguments straight to the matching base constructor, so all styling comes from the base. The
 * handle constructor lets the runtime wrap an existing Java instance.
 */
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.Buttons
{
    public class SMAPrimaryButton : KiteButtonPrimary
    {
        public SMAPrimaryButton(Context context) : base(context)
        {
        }

        public SMAPrimaryButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SMAPrimaryButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
        }

        public SMAPrimaryButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
        }

        protected SMAPrimaryButton(System.IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
        }
    }
}
