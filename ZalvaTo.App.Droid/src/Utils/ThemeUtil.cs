/*
 * Turns (light, dark) color resource pairs, text color types and a few icon and menu ids into
 * concrete values for the mode reported by IApplicationManager.IsDarkModeTurnedOn. Every member
 * reads that flag and the application context from DependencyContainer on each call, so a mode
 * change takes effect on the next call without cached state. Color helpers resolve both resource
 * ids through ContextCompat.GetColor, then pick Item2 when dark mode is on and Item1 otherwise.
 */
using Android.Graphics;
using Android.Widget;
using AndroidX.Core.Content;
using ZalvaTo.App.Droid.Constants;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using Android.Views;
namespace ZalvaTo.App.Droid.Utils
{
    public static class ThemeUtil
    {

        /// <summary>
        /// Returns a Color built from the resolved ARGB int. For pairs with equal ids, such as
        /// Blue20Color, the mode makes no difference.
        /// </summary>
        public static Color GetThemeBasedColor((int, int) colors)
        {
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;
            // Both ids are resolved even though only one is used, so each must name a real color
            // resource or GetColor throws.
            var colorLight = ContextCompat.GetColor(context, colors.Item1);
            var colorDark = ContextCompat.GetColor(context, colors.Item2);
            var color = isDarkModeTurnedOn ? colorDark : colorLight;
            // Example: with dark mode on, GreenColor resolves greenDark; with it off, greenLight.
            return new Color(color);
        }

        /// <summary>
        /// A ViewGroup argument binds to this overload as the more specific type; it behaves like
        /// the View overload below.
        /// </summary>
        public static void SetThemeBasedBackGroundColor(this ViewGroup viewGroup, (int, int) colors)
        {
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;
            var colorLight = ContextCompat.GetColor(context, colors.Item1);
            var colorDark = ContextCompat.GetColor(context, colors.Item2);
            var color = isDarkModeTurnedOn ? colorDark : colorLight;
            
            // SetBackgroundColor drops a non-color background drawable, such as a shape or ripple,
            // in favor of a plain color.
            viewGroup.SetBackgroundColor(new Color(color));
        }

        public static void SetThemeBasedBackGroundColor(this View viewGroup, (int, int) colors)
        {
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;
            var colorLight = ContextCompat.GetColor(context, colors.Item1);
            var colorDark = ContextCompat.GetColor(context, colors.Item2);
            var color = isDarkModeTurnedOn ? colorDark : colorLight;

            viewGroup.SetBackgroundColor(new Color(color));
        }

        /// <summary>
        /// Sets a single text color. Pressed or disabled state colors are not kept, since
        /// SetTextColor with one color replaces the whole state list.
        /// </summary>
        public static void SetThemeBasedTextColor(this TextView textView, (int, int) colors)
        {
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;
            var colorLight = ContextCompat.GetColor(context, colors.Item1);
            var colorDark = ContextCompat.GetColor(context, colors.Item2);
            var color = isDarkModeTurnedOn ? colorDark : colorLight;

            textView.SetTextColor(new Color(color));
        }

        public static void SetThemeBasedTextColorType(this TextView textView, TextColorType textColorType)
        {
            textView.SetTextColor(GetThemeBasedTextColorType(textColorType));
        }

        /// <summary>
        /// Maps the type to a pair through the private GetThemeBasedColor, then resolves it like
        /// the tuple overload. For example, TextColorType.Red in light mode gives redLight.
        /// </summary>
        public static Color GetThemeBasedTextColorType(TextColorType textColorType)
        {
            // Overload resolution picks the private TextColorType version here, which returns a
            // tuple deconstructed into the two resource ids.
            var (colorLight, colorDark) = GetThemeBasedColor(textColorType);
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;
            var colorLightInt = ContextCompat.GetColor(context, colorLight);
            var colorDarkInt = ContextCompat.GetColor(context, colorDark);
            var color = isDarkModeTurnedOn ? colorDarkInt : colorLightInt;

            return new Color(color);
        }

        /// <summary>
        /// Light mode applies the black-text link style and dark mode the white-text one, both
        /// through SetLinkTrait with the application context.
        /// </summary>
        public static void SetBlackLinkTrait(this TextView textView)
        {
            var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
            var context = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.ApplicationContext;

            if (!isDarkModeTurnedOn)
            {
                textView.SetLinkTrait(context, new StyleConstants.AlbetoSecondaryButtonLinkBlackText());
            }
            else
            {
                textView.SetLinkTrait(context, new StyleConstants.AlbetoSecondaryButtonLinkWhiteText());
            }
        }

        /// <summary>
        /// Light mode yields CloseIconDark and dark mode CloseIcon.
        /// </summary>
        public static int GetCloseButtonDrawableResource
        {
            get
            {
                var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
                if(!isDarkModeTurnedOn)
                {
                    return Resource.Drawable.CloseIconDark;
                }
                else
                {
                    return Resource.Drawable.CloseIcon;
                }
            }
        }

        /// <summary>
        /// Light mode returns modal_menu_dark and dark mode modal_menu, the same crossing used for
        /// the close icon.
        /// </summary>
        public static int ModalMenuResource
        {
            get
            {
                var isDarkModeTurnedOn = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>()?.IsDarkModeTurnedOn ?? false;
                if (!isDarkModeTurnedOn)
                {
                    return Resource.Menu.modal_menu_dark;
                }
                else
                {
                    return Resource.Menu.modal_menu;
                }
            }
        }

        #region Private Helpers
        /// <summary>
        /// Unlisted enum values fall through to PrimaryTextColor, the same pair as Default.
        /// </summary>
        private static (int, int) GetThemeBasedColor(TextColorType textColorType)
        {
            switch (textColorType)
            {
                case TextColorType.Default:
                    return ColorResources.PrimaryTextColor;
                // Invert returns the InvertedTextColor pair.
                case TextColorType.Invert:
                    return ColorResources.InvertedTextColor;
                case TextColorType.Green:
                    return ColorResources.GreenColor;
                case TextColorType.Red:
                    return ColorResources.RedColor;
                case TextColorType.Grey:
                    return ColorResources.GreyColor;
                case TextColorType.White:
                    return ColorResources.WhiteColor;
                case TextColorType.Blue:
                    return ColorResources.Blue20Color;
                case TextColorType.DarkBlue:
                    return ColorResources.DarkBlue30Color;
                case TextColorType.LightGrey:
                    return ColorResources.LightGreyColor;
                case TextColorType.BorderlessButton:
                    return ColorResources.ButtonBorderlessTitleColorNormal;
                default:
                    return ColorResources.PrimaryTextColor;
            }
        }
        #endregion
    }
}
