/*
 * Converts dp and sp to pixels using the system display metrics rather than a context's.
 */
using Android.Util;

namespace ZalvaTo.App.Droid.Utils
{
    public static class PixelsUtil
    {
        public static int DpToPx(int dp)
        {
            // The int version truncates: at density 2.625, 10 dp is 26.25 and returns 26.
            return (int)(dp * Android.Content.Res.Resources.System.DisplayMetrics.Density);
        }

        public static float DpToPx(float valueInDp)
        {
            return TypedValue.ApplyDimension(ComplexUnitType.Dip, valueInDp, Android.Content.Res.Resources.System.DisplayMetrics);
        }

        public static int SpToPx(float sp)
        {
            // Sp uses the scaled density, so the result follows the user's font size setting.
            return (int)TypedValue.ApplyDimension(ComplexUnitType.Sp, sp, Android.Content.Res.Resources.System.DisplayMetrics);
        }
    }
}
