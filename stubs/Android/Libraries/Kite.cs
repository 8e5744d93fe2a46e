// Stand-in for KiteAndroidLibrary: the Kite controls are the framework stand-in's widgets under their own names; KiteUtility picks the resource kind.
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Google.Android.Material.Tabs;
using Google.Android.Material.TextField;

namespace KiteAndroidLibrary.Controls
{
    /// <summary>
    /// Each constructor only forwards to the base widget, so none of the Kite control's own styling
    /// is applied.
    /// </summary>
    public class KiteButtonPrimary : Button
    {
        public KiteButtonPrimary(Context context) : base(context) { }
        public KiteButtonPrimary(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteButtonPrimary(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public KiteButtonPrimary(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected KiteButtonPrimary(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class KiteButtonSecondary : Button
    {
        public KiteButtonSecondary(Context context) : base(context) { }
        public KiteButtonSecondary(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteButtonSecondary(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public KiteButtonSecondary(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected KiteButtonSecondary(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class KiteTextViewTitle1 : TextView
    {
        public KiteTextViewTitle1(Context context) : base(context) { }
        public KiteTextViewTitle1(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteTextViewTitle1(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public KiteTextViewTitle1(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected KiteTextViewTitle1(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class KiteTextViewTitle2 : TextView
    {
        public KiteTextViewTitle2(Context context) : base(context) { }
        public KiteTextViewTitle2(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteTextViewTitle2(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public KiteTextViewTitle2(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected KiteTextViewTitle2(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class KiteTextViewTitle3 : TextView
    {
        public KiteTextViewTitle3(Context context) : base(context) { }
        public KiteTextViewTitle3(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteTextViewTitle3(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public KiteTextViewTitle3(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected KiteTextViewTitle3(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }
    public class KiteRadioButton : RadioButton
    {
        public KiteRadioButton(Context context) : base(context) { }
        public KiteRadioButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteRadioButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
    public class KiteInputEditText : TextInputEditText
    {
        public KiteInputEditText(Context context) : base(context) { }
        public KiteInputEditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteInputEditText(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
    public class KiteInputLayout : TextInputLayout
    {
        public KiteInputLayout(Context context) : base(context) { }
        public KiteInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
    public class KiteInputPasswordLayout : TextInputLayout
    {
        public KiteInputPasswordLayout(Context context) : base(context) { }
        public KiteInputPasswordLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public KiteInputPasswordLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
    }
    public class KiteTabLayout : TabLayout
    {
        public KiteTabLayout(Context context) : base(context) { }
        public KiteTabLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public static class KiteUtility
    {
        public enum ResourceSupportType { Compatible, Legacy, LegacyD }

        /// <summary>Legacy kinds are for devices before API 21; the stand-in's device is newer.</summary>
        public static ResourceSupportType GetResourceSupportType(Context context) => ResourceSupportType.Compatible;
    }
}
