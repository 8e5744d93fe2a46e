/*
 * Wraps a loaded bitmap, and ToNative returns the platform image as an object.
 */
namespace ZalvaTo.Lib.Core.Services.BitmapLoading
{
    public interface IXBitmap
    {
        object ToNative();
    }
}
