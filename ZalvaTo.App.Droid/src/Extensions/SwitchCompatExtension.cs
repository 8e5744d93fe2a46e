/*
 * A SwitchCompat subclass with no behaviour of its own, only the constructors the platform needs
 * to create it.
 */
using System;
using AndroidX.AppCompat.Widget;
using Android.Content;
using Android.Util;

namespace ZalvaTo.App.Droid.Extensions
{
    public class SwitchCompatExtension : SwitchCompat
    {
        public SwitchCompatExtension(Context context) : base(context)
        {
        }

        /// <summary>
        /// Inflating the view from XML uses this constructor with the attribute set.
        /// </summary>
        public SwitchCompatExtension(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SwitchCompatExtension(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        /// <summary>
        /// The Xamarin runtime uses this constructor when it wraps an existing Java object.
        /// </summary>
        protected SwitchCompatExtension(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }
}
