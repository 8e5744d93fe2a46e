/*
 * Radio button that only forwards its context, attributes and default style attribute to the
 * library radio button. Every behavior and style comes from that base.
 */
using Android.Content;
using Android.Util;
using KiteAndroidLibrary.Controls;

namespace ZalvaTo.App.Droid.Components.Buttons
{
    public class SMARadioButton : KiteRadioButton
    {
        public SMARadioButton(Context context) : base(context)
        {
        }

        public SMARadioButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public SMARadioButton(Context context, IAttributeSet attrs, int defStyleAttribute) : base(
            context, attrs, defStyleAttribute)
        {
        }
    }
}
