/*
 * Secondary-styled button that adds no behavior to the library's secondary button. Each
 * constructor, including the protected one that wraps an existing Java handle, forwards its
 * arguments unchanged. This leaves all styling to the base.
 */
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.Buttons
{
    public class SMASecondaryButton : KiteButtonSecondary
    {
        public SMASecondaryButton(Context context) : base(context)
        {
        }

        public SMASecondaryButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SMASecondaryButton(Context context, IAttributeSet attrs, int defStyleAttribute) : base(context, attrs,
            defStyleAttribute)
        {
        }

        public SMASecondaryButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected SMASecondaryButton(System.IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle,
            owner)
        {
        }
    }
}
