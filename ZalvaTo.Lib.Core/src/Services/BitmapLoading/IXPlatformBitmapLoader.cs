/*
 * An async contract that reads an image stream into an IXBitmap, given a desired width and height.
 */
using System.IO;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services.BitmapLoading
{
    public interface IXPlatformBitmapLoader
    {
        Task<IXBitmap> Load(Stream sourceStream, float desiredWidth, float desiredHeight);
    }
}
