/*
 * Scrolls a ScrollView to a fixed offset when the on-screen keyboard appears to be open.
 */
using Android.Views;
using Android.Widget;

namespace ZalvaTo.App.Droid.Utils
{
    public static class ScrollUtil
    {
        private const int _keyBoardHeight = 200;

        public static void Scroll(View baseFragmentLayout, ScrollView scrollView, int scrollDisplacement = _keyBoardHeight)
        {
            // The root view exceeds the layout by the keyboard's height; a gap over 200 dp counts
            // as a shown keyboard, while scrollDisplacement is applied as raw pixels.
            var keyboardLayoutheight = baseFragmentLayout.RootView.Height - baseFragmentLayout.Height;
            if (keyboardLayoutheight > PixelsUtil.DpToPx(_keyBoardHeight))
            {
                scrollView.ScrollY = scrollDisplacement;
            }
        }
    }
}
