/*
 * Declares a text-only button style that sets the borderless text selector and background
 * drawables as the resource ids the shared button base applies. The base constructor runs
 * SetColors and then SetStyle, so these ids are in place before the text color and background are
 * set. Each constructor here then calls SetColors a second time, after SetStyle has run. In dark
 * mode that second call reapplies plain white text over the selector that SetStyle had just set.
 * If the application manager is missing or dark mode is off, the selector colors stay.
 */
using Android.Animation;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Util;
using AndroidX.Core.Content;
using KiteAndroidLibrary.Controls;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Container;

namespace ZalvaTo.App.Droid.Components.Buttons
{
    public class SMABorderlessButton : SMAButtonBase
    {
        public SMABorderlessButton(Context context) : base(context)
        {
            SetColors();
        }

        public SMABorderlessButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            SetColors();
        }

        public SMABorderlessButton(Context context, IAttributeSet attrs, int defStyleAttribute) : base(context, attrs,
            defStyleAttribute)
        {
            SetColors();
        }

        public SMABorderlessButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
            SetColors();
        }

        protected SMABorderlessButton(System.IntPtr handle, JniHandleOwnership owner) : base(handle, owner)
        {
            SetColors();
        }

        protected override void SetColors()
        {
            textColorListResource = Resource.Color.button_borderless_text_selector;
            backgroundCompatibleResource = Resource.Drawable.button_borderless_background_compatible;
            backgroundLegacyDarkResource = Resource.Drawable.button_borderless_background_legacy_dark;
            // The legacy dark and legacy light backgrounds are picked by the base class from the
            // device's resource support type. Changing these ids after SetStyle has run does not
            // change the background already applied.
            backgroundLegacyLightResource = Resource.Drawable.button_borderless_background_legacy_light;

            var appManager = DependencyContainer.Get<IApplicationManager>();

            // The property pattern is false when the container returns null, so a missing manager
            // behaves like light mode.
            if (appManager is {IsDarkModeTurnedOn: true})
            {
                var colors = ContextCompat.GetColorStateList(Context, Resource.Color.white);
                SetTextColor(colors);
            }
        }
    }
}
