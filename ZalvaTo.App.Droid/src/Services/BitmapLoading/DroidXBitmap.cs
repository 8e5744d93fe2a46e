/*
 * Wraps an Android Bitmap behind IXBitmap; ToNative hands back the same Bitmap typed as object.
 */
using ZalvaTo.Lib.Core.Services.BitmapLoading;
using Android.Graphics;

namespace ZalvaTo.App.Droid.Services.BitmapLoading
{
    public class DroidXBitmap : IXBitmap
    {
        private readonly Bitmap bitmap;
        public DroidXBitmap(Bitmap bitmap) => this.bitmap = bitmap;

        public object ToNative() => bitmap;
    }
}
