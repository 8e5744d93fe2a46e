/*
 * Resolves Android color resources into Color values and picks a tint color for named icons.
 * GetColor goes through a hex string to turn the packed ARGB int into a Color, and each channel
 * getter resolves the full color and returns one byte of it. DetermineTintColor maps icon names to
 * either a resource color or a theme-based color from ThemeUtil, and returns null when no tint
 * applies.
 */
namespace ZalvaTo.App.Droid.Utils
{
    using Android.Content;
    using Android.Graphics;
    using AndroidX.Core.Content;
    using Java.Lang;
    using ZalvaTo.Lib.Core.ViewModels.Common;
    using ZalvaTo.App.Droid.Helpers;

    public static class ColorUtil
    {
        /// <summary>
        /// Each channel call resolves the resource again, so reading R, G and B this way does three
        /// lookups.
        /// </summary>
        public static byte GetRColor(Context context, int colorInt)
        {
            return GetColor(context, colorInt).R;
        }

        public static byte GetGColor(Context context, int colorInt)
        {
            return GetColor(context, colorInt).G;
        }

        public static byte GetBColor(Context context, int colorInt)
        {
            return GetColor(context, colorInt).B;
        }

        public static Color GetColor(Context context, int colorInt)
        {
            var color = ContextCompat.GetColor(context, colorInt);
            // ToHexString treats the int as unsigned and drops leading zeros, so padding to eight
            // digits keeps the alpha byte in place: 0x00FFFFFF gives "ffffff", padded to
            // "#00ffffff", which ParseColor reads as transparent white rather than as opaque
            // "#ffffff".
            var hex = "#" + Integer.ToHexString(color).PadLeft(8, '0');
            return Color.ParseColor(hex);
        }

        public static Color? DetermineTintColor(Context context, string imageName, bool isBanner = false)
        {
            if (context == null)
            {
                return null;
            }

            // Matching is exact and case-sensitive; a name not listed, including null, falls to
            // the default and returns null, meaning no tint.
            switch (imageName)
            {
                //Red
                case "ki_caution_alert_f":
                case "ki_x_circle":
                    // isBanner only changes the red and yellow cases; every other group returns
                    // the same color whether or not the icon is in a banner.
                    return (isBanner) ? GetColor(context, Droid.Resource.Color.FirstParty_Banner_Red) : ThemeUtil.GetThemeBasedColor(ColorResources.RedColor);

                //Yellow
                case "ki_caution_circle_f":
                    return (isBanner) ? GetColor(context, Droid.Resource.Color.FirstParty_Banner_Yellow) : ThemeUtil.GetThemeBasedColor(ColorResources.YellowColor);

                //Green
                case "ki_checkmark_circle_f":
                case "ki_arrow_up_right":
                    return ThemeUtil.GetThemeBasedColor(ColorResources.GreenColor);

                //Always Black
                case "ki_chevron_right":
                case "ki_chevron_left":
                case "ki_chevron_down":
                case "ki_chevron_up":
                    return GetColor(context, Droid.Resource.Color.icon);

                //Always Gray
                case "ki_internet":
                case "ki_wifi":
                case "ki_activity":
                case "ki_billing":
                case "ki_support":
                case "ki_settings":
                    return GetColor(context, Droid.Resource.Color.DefaultIconColor);

                //Off changes colors
                case "ki_arrow_down_left":
                    return GetColor(context, Droid.Resource.Color.OffOnOff);

                //Primary
                case "ki_question_circle":
                case "ki_linkout":
                case "ki_sliders":
                    return ThemeUtil.GetThemeBasedColor(ColorResources.IconColor);

                //Always White
                case "ki_activity_f":
                case "ki_billing_f":
                case "ki_support_f":
                case "ki_settings_f":
                    return GetColor(context, Droid.Resource.Color.DefaultWhite);

                //Special Cases
                case "ki_ivr_chat":
                    return GetColor(context, Droid.Resource.Color.Chat);
                default:
                    return null;
            }
        }
    }
}
