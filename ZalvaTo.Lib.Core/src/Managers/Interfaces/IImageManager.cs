/*
 * Loads images by URL and delivers each bitmap through an onLoad callback instead of a return
 * value.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Services.BitmapLoading;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IImageManager
    {
        void Clear();
        Task LoadImage(string url, Action<IXBitmap> onLoad);
    }
}
