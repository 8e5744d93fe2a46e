/*
 * A TextView subclass that adds no behaviour, declaring the standard view constructors so it can
 * be built from code or inflated from layouts.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace ZalvaTo.App.Droid
{
    public class BodyTextView : TextView
    {
        public BodyTextView(Context context) : base(context) { }
        public BodyTextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public BodyTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public BodyTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        /// <summary>
        /// Used by the runtime when it wraps an existing Java instance.
        /// </summary>
        protected BodyTextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner) { }
    }
}
