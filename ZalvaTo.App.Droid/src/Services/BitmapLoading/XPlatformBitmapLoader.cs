/*
 * Decodes an image stream into a downsampled Android Bitmap in two passes. The first pass reads
 * only the bounds, and the second decodes pixels at the sample size DrawableHelper derives from
 * them.
 */
using System.IO;
using System.Threading.Tasks;
using Android.Graphics;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Services.BitmapLoading;

namespace ZalvaTo.App.Droid.Services.BitmapLoading
{
    public class XPlatformBitmapLoader : IXPlatformBitmapLoader
    {
        // ReSharper disable once UseConfigureAwaitFalse
        public async Task<IXBitmap> Load(Stream sourceStream, float desiredWidth, float desiredHeight)
        {
            var noPadding = new Rect(0,0,0,0);
            var opts = new BitmapFactory.Options { InJustDecodeBounds = true };
            await BitmapFactory.DecodeStreamAsync(sourceStream, noPadding, opts);

            opts.InSampleSize = DrawableHelper.CalculateInSampleSize(opts, (int)desiredWidth, (int)desiredHeight);

            // Rewinds for the second pass, so the stream must support seeking. The desired sizes
            // were truncated to int above.
            sourceStream.Position = 0;
            opts.InJustDecodeBounds = false;
 
            var bitmap = await BitmapFactory.DecodeStreamAsync(sourceStream, noPadding, opts);
            return new DroidXBitmap(bitmap);
        }
    }
}
