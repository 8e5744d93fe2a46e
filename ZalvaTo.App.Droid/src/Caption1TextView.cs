/*
 * A TextView subclass with no added behaviour; it passes each standard constructor through so
 * layouts can inflate it by name.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;

namespace ZalvaTo.App.Droid
{
    public class Caption1TextView : TextView
    {
        public Caption1TextView(Context context) : base(context) { }
        public Caption1TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Caption1TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Caption1TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        /// <summary>
        /// The handle constructor lets the runtime wrap an existing Java object.
        /// </summary>
        protected Caption1TextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner) { }
    }
}
