/*
 * A Title2 text view that marks itself as a heading for accessibility services. Each of its five
 * constructors calls SetAccessibilityDelegate directly with a new HeadingAccessibilityDelegate.
 * This includes the JNI handle constructor, so the view reports as a heading whether it is built
 * in code, inflated from a layout or wrapped by the runtime.
 */
using System;
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;
using ZalvaTo.App.Droid.AccessibilityDelegates;

namespace ZalvaTo.App.Droid
{
    public class Title2TextView : KiteTextViewTitle2
    {
        public Title2TextView(Context context) : base(context)
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }

        public Title2TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }

        public Title2TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }

        public Title2TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java view; the delegate is set here as well so
        /// wrapped instances keep the heading role.
        /// </summary>
        protected Title2TextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }

        void UpdateAccessibilityDelegate()
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }
    }
}
