/*
 * Subclasses the Kite library's Title3 text view without overriding anything; every constructor
 * forwards to the base, so the class only gives layouts a separate type name to inflate.
 */
using System;
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.TextViews
{
    /// <summary>
    /// Title3 look without the heading delegate, for text that is not a heading.
    /// </summary>
    public class Title3StyleNoHeaderTextView : KiteTextViewTitle3
    {
        public Title3StyleNoHeaderTextView(Context context) : base(context) { }
        public Title3StyleNoHeaderTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Title3StyleNoHeaderTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Title3StyleNoHeaderTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        /// <summary>
        /// Called by the runtime when it wraps an existing Java object rather than by layouts.
        /// </summary>
        protected Title3StyleNoHeaderTextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner) { }
    }
}
