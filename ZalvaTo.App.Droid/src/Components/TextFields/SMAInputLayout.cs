/*
 * Adds nothing to KiteInputLayout; each of the three standard view constructors just forwards its
 * arguments to the base class.
 */
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.TextFields
{
    public class SMAInputLayout : KiteInputLayout
    {
        public SMAInputLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// Android calls this overload when the view is inflated from a layout file, passing the
        /// XML attributes.
        /// </summary>
        public SMAInputLayout(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SMAInputLayout(Context context, IAttributeSet attrs, int defStyleAttribute) : base(context, attrs, defStyleAttribute)
        {
        }
    }
}
