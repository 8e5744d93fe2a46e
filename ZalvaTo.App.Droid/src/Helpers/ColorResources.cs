/*
 * Maps each UI color role to a pair of Android color resource ids, with Item1 taken in light mode
 * and Item2 in dark mode by ThemeUtil, which resolves the ids through ContextCompat.GetColor. Each
 * property builds its tuple on every read, so the class holds no state.
 */
using Android.Graphics;

namespace ZalvaTo.App.Droid.Helpers
{
    public static class ColorResources
    {
		public static (int, int) BackgroundMainColor => (Resource.Color.backgroundMainLight, Resource.Color.backgroundMainDark);
		/// <summary>
		/// Light mode takes primaryTextDark here, so the light section background is whatever that
		/// resource holds.
		/// </summary>
		public static (int, int) BackgroundSectionColor => (Resource.Color.primaryTextDark, Resource.Color.backgroundSectionDark);
		public static (int, int) PrimaryTextColor => (Resource.Color.backgroundMainDark, Resource.Color.primaryTextDark);
		public static (int, int) InvertedTextColor => (Resource.Color.primaryTextDark, Resource.Color.backgroundMainDark);
		/// <summary>
		/// Both entries name backgroundMainDark, so banner text keeps one color in either mode. The
		/// same holds for WhiteColor, Blue20Color, DarkBlue30Color and LightGreyColor.
		/// </summary>
		public static (int, int) BannerTextColor => (Resource.Color.backgroundMainDark, Resource.Color.backgroundMainDark);
		public static (int, int) RedColor => (Resource.Color.redLight, Resource.Color.redDark);
		/// <summary>
		/// In dark mode the transparent red and green pairs fall back to backgroundSectionDark, so
		/// they match the section background there.
		/// </summary>
		public static (int, int) TransparentRedColor => (Resource.Color.transparentRedLight, Resource.Color.backgroundSectionDark);
		public static (int, int) GreenColor => (Resource.Color.greenLight, Resource.Color.greenDark);
		public static (int, int) TransparentGreenColor => (Resource.Color.transparentGreenLight, Resource.Color.backgroundSectionDark);
		public static (int, int) YellowColor => (Resource.Color.yellowLight, Resource.Color.yellowDark);
		public static (int, int) WhiteColor => (Resource.Color.primaryTextDark, Resource.Color.primaryTextDark);
		public static (int, int) GreyColor => (Resource.Color.greyLight, Resource.Color.primaryTextDark);
		public static (int, int) Blue20Color => (Resource.Color.blue20, Resource.Color.blue20);
		public static (int, int) DarkBlue30Color => (Resource.Color.darkBlue30, Resource.Color.darkBlue30);
		public static (int, int) LightGreyColor => (Resource.Color.lightGrey20, Resource.Color.lightGrey20);
		public static (int, int) ButtonBorderlessTitleColorNormal => (Resource.Color.blue20, Resource.Color.primaryTextDark);
		public static (int, int) DividerColor => (Resource.Color.dividerLight, Resource.Color.dividerDark);
		public static (int, int) BottomNavDividerColor => (Resource.Color.bottomNavDividerLight, Resource.Color.backgroundMainDark);
		public static (int, int) BottomSearchDividerColor => (Resource.Color.bottomNavDividerLight, Resource.Color.dividerDark);
		public static (int, int) CoverViewBackgroundColor => (Resource.Color.primaryTextDark, Resource.Color.backgroundMainDark);
		public static (int, int) StatusBarBackgroundColor => (Resource.Color.primaryTextDark, Resource.Color.backgroundSectionDark);
		public static (int, int) StatusBarActivityBackgroundColor => (Resource.Color.backgroundSectionLight, Resource.Color.backgroundMainDark);
		/// <summary>
		/// IconColor and LinkColor hold the same pair as ButtonBorderlessTitleColorNormal: blue20
		/// in light mode, primaryTextDark in dark mode.
		/// </summary>
		public static (int, int) IconColor => (Resource.Color.blue20, Resource.Color.primaryTextDark);
		public static (int, int) LinkColor => (Resource.Color.blue20, Resource.Color.primaryTextDark);
    }
}
