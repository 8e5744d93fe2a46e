/*
 * Loads images by URL through a byte cache: cached bytes are reused, otherwise they are downloaded
 * and cached. The bytes are then decoded into a platform bitmap that is handed to a callback.
 */
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Services.BitmapLoading;
using ZalvaTo.Lib.Core.Services.Cache;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using System;
using System.IO;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// This image class uses lIghtWeight bitmap loading
    /// </summary>
    public class LightWeightImageManager : IImageManager
    {
        private readonly ISimpleImageCaching _simpleCache;
        private readonly IAppClient _appClient;
        private readonly IXPlatformBitmapLoader _iXPlatformBitmapLoader;

        private static readonly string TAG = typeof(LightWeightImageManager).Name;

        public LightWeightImageManager(ISimpleImageCaching simpleCache, IAppClient appClient, IXPlatformBitmapLoader iXPlatformBitmapLoader)
        {
            _simpleCache = simpleCache;
            _appClient = appClient;
            _iXPlatformBitmapLoader = iXPlatformBitmapLoader;
        }

        /// <summary>
        /// Clear this instance.
        /// </summary>
        public void Clear()
        {
            // Drops every cached image byte array, so later loads download again.
            _simpleCache.ResetCache();
        }

        /// <summary>
        /// Load the image.
        /// </summary>
        /// <returns>The image.</returns>
        /// <param name="url">URL.</param>
        /// <param name="onLoad">On load.</param>
        public async Task LoadImage(string url, Action<IXBitmap> onLoad)
        {
            // Null or empty URLs return without calling onLoad; so does a failed load, since
            // LoadImageFromUrl returns null then.
            if (string.IsNullOrEmpty(url))
            {
                return;
            }

            var img = await LoadImageFromUrl(url);

            if (img != null)
            {
                onLoad?.Invoke(img);
            }
        }

        /// <summary>
        /// Decodes at 300 by 300 unless other sizes are passed; LoadImage always uses the defaults.
        /// </summary>
        private async Task<IXBitmap> LoadImageFromUrl(string url, int width = 300, int height = 300)
        {
            // Check if file is in the cache.
            byte[] fileBytes = _simpleCache.Get<byte[]>(url);

            // The cache lookup sits outside the try, so an exception from it reaches the caller
            // rather than being logged.
            IXBitmap bitmap = null;
            try
            {
                // On a miss the bytes are cached under the URL with TimeSpan.MaxValue, so they
                // stay until Clear resets the cache. A download that throws caches nothing and
                // yields null.
                if (fileBytes == null)
                {
                    fileBytes = await _appClient.GetByteArrayAsync(url);
                    _simpleCache.Add(url, fileBytes, TimeSpan.MaxValue);
                }

                var imgStream = new MemoryStream(fileBytes);
                bitmap = await _iXPlatformBitmapLoader.Load(imgStream, width, height);
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "Unable to get image from server", e);
            }

            return bitmap;
        }
    }
}
