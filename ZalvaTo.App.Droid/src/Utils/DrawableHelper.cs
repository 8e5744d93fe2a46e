/*
 * Picks a power-of-two bitmap sample size from the source dimensions already stored in the
 * options.
 */
using Android.Graphics;

namespace ZalvaTo.App.Droid.Utils
{
    public static class DrawableHelper
    {
        public static int CalculateInSampleSize(this BitmapFactory.Options options, int reqWidth, int reqHeight)
        {
            var height = options.OutHeight;
            var width = options.OutWidth;
            var inSampleSize = 1;
            if (height > reqHeight || width > reqWidth)
            {
                var halfHeight = height / 2;
                var halfWidth = width / 2;
                // Example: a 4000x3000 source with 500x500 requested has halves of 2000x1500; the
                // factor goes 1, 2, 4 and stops when 1500/4=375 falls below 500, returning 4 for a
                // 1000x750 decode.
                while ((halfHeight / inSampleSize) >= reqHeight && (halfWidth / inSampleSize) >= reqWidth)
                {
                    inSampleSize *= 2;
                }
            }
            return inSampleSize;
        }
    }
}
