/*
 * Loads an image from a string through IImageManager and shows it in an ImageView once the manager
 * delivers a bitmap. Convert returns the view at once, and the image is set later inside the
 * callback.
 */
using System;
using Android.Graphics;
using Android.Widget;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Services.BitmapLoading;

namespace ZalvaTo.App.Droid.Converters
{
    public class UrlToImageConverter : BaseConverter<string, ImageView>
    {
        [Obsolete("Use UrlToImageConverter(ImageView imageView) instead")]
        public UrlToImageConverter(ImageView imageView, IImageManager imageManager)
        {
            _imageView = imageView;
            _imageManager = imageManager;
        }

        public UrlToImageConverter(ImageView imageView)
        {
            _imageView = imageView;
        }

        protected override ImageView Convert(string fromValue, object conversionHint)
        {
            _imageManager.LoadImage(fromValue, bitmap =>
            {
                // A null bitmap, or one whose native form is not an Android Bitmap, leaves the
                // view unchanged.
                if (bitmap != null && bitmap.ToNative() is Bitmap binding)
                {
                    _imageView.SetImageBitmap(binding);
                }
            });

            return _imageView;
        }

        private readonly ImageView _imageView;
        /// <summary>
        /// This initializer runs before either constructor body. The obsolete constructor's
        /// argument therefore replaces the container's instance, while the single-argument
        /// constructor keeps the container's instance.
        /// </summary>
        private readonly IImageManager _imageManager = DependencyContainer.Get<IImageManager>();
    }
}
