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
    public class Caption2TextView : TextView
    {
        public Caption2TextView(Context context) : base(context) { }
        public Caption2TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Caption2TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Caption2TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        /// <summary>
        /// The handle constructor lets the runtime wrap an existing Java object.
        /// </summary>
        protected Caption2TextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner) { }
    }
}
