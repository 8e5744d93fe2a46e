/*
 * A Title3 text view that marks itself as a heading for accessibility services. Every constructor,
 * including the one the runtime uses to wrap an existing Java object, calls
 * UpdateAccessibilityDelegate. As a result, a new HeadingAccessibilityDelegate is attached however
 * the view is created.
 */
using System;
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;
using ZalvaTo.App.Droid.AccessibilityDelegates;

namespace ZalvaTo.App.Droid
{
    public class Title3TextView : KiteTextViewTitle3
    {
        public Title3TextView(Context context) : base(context)
        {
            UpdateAccessibilityDelegate();
        }

        public Title3TextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            UpdateAccessibilityDelegate();
        }

        public Title3TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            UpdateAccessibilityDelegate();
        }

        public Title3TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            UpdateAccessibilityDelegate();
        }

        /// <summary>
        /// Used when the runtime wraps an existing Java view; the delegate is set here too so
        /// wrapped instances also report as headings.
        /// </summary>
        protected Title3TextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
            UpdateAccessibilityDelegate();
        }

        void UpdateAccessibilityDelegate()
        {
            SetAccessibilityDelegate(new HeadingAccessibilityDelegate());
        }
    }
}
