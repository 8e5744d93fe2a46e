/*
 * Sets an ImageView from a string that is either an http or https URL or a drawable resource name.
 * A URL is loaded through the image manager, and the bitmap is applied when it arrives. A name is
 * resolved in the app package and switched to its "_dark" variant when dark mode is on and that
 * drawable exists. It is then tinted by ColorUtil, with the conversion hint used as a Context. The
 * same view is returned in either case.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Converters;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.App.Droid.Converters
{
    public class UrlOrStringToImageConverter : BaseConverter<string, ImageView>
    {
        private readonly ImageView _imageView;

        /// <summary>
        /// Resolved from the dependency container when the converter is created; a null manager is
        /// treated as dark mode being off.
        /// </summary>
        private readonly IApplicationManager _applicationManager = DependencyContainer.Get<IApplicationManager>();

        private readonly IImageManager _imageManager = DependencyContainer.Get<IImageManager>();

        private readonly bool _isBanner;

        public UrlOrStringToImageConverter(ImageView imageView)
        {
            _imageView = imageView;
        }

        protected override ImageView Convert(string fromValue, object conversionHint)
        {
            // Only absolute http or https URIs count as URLs. A null string, or a plain name such
            // as "ic_card", falls through to the resource lookup.
            var isAValidUrl = Uri.TryCreate(fromValue, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps);
            if (isAValidUrl)
            {
                _imageManager.LoadImage(fromValue, bitmap => {
                    var nativeBitmap = bitmap?.ToNative() as Bitmap;
                    if (nativeBitmap != null)
                    {
                        _imageView.SetImageBitmap(nativeBitmap);
                    }
                });
                // Returns before the image has loaded, because the callback sets the bitmap later.
                // An image loaded from a URL gets no tint.
                return _imageView;
            }

            // This may now hold the dark variant name. For example, "ic_card" becomes
            // "ic_card_dark" when dark mode is on and that drawable exists.
            var lightThemeImageResourceId = HandleDarkMode(fromValue);

            if(!string.IsNullOrEmpty(lightThemeImageResourceId))
            {
                var imageResId = _imageView.Resources.GetIdentifier(lightThemeImageResourceId, "drawable", _imageView.Context.PackageName);
                _imageView.SetImageResource(imageResId);
            }

            TryToUpdateTintColor(lightThemeImageResourceId, conversionHint);

            return _imageView;
        }

        private void TryToUpdateTintColor(string imageResourceId, object conversionHint)
        {
            try
            {
                // A hint that is not a Context reaches ColorUtil as null.
                var colorHint = ColorUtil.DetermineTintColor(conversionHint as Context, imageResourceId, _isBanner);
                if(colorHint.HasValue)
                {
                    _imageView.SetColorFilter(colorHint.Value);
                }
            }
            catch (Exception) { } // fail silently, not getting the right color isn't worth failing the conversion
        }

        private string HandleDarkMode(string lightThemeImageResourceId)
        {
            var darkModeTurnedOn = _applicationManager?.IsDarkModeTurnedOn ?? false;
            if (darkModeTurnedOn && HasDarkThemeResource(lightThemeImageResourceId))
            {
                return GenerateDarkThemeImageResourceId(lightThemeImageResourceId);
            }

            return lightThemeImageResourceId;
        }

        private bool HasDarkThemeResource(string lightThemeImageResourceId)
        {
            var darkThemeImageResourceId = GenerateDarkThemeImageResourceId(lightThemeImageResourceId);
            return HasDarkThemeImageResource(darkThemeImageResourceId);
        }

        private string GenerateDarkThemeImageResourceId(string lightThemeImageResourceId)
        {
            var darkThemeImageResourceId = $"{lightThemeImageResourceId}_dark";
            return darkThemeImageResourceId;
        }

        private bool HasDarkThemeImageResource(string darkThemeImageResourceId)
        {
            var imageResId = _imageView.Resources.GetIdentifier(darkThemeImageResourceId, "drawable", _imageView.Context.PackageName);
            // GetIdentifier returns 0 when no resource has that name, so any positive id means the
            // dark drawable exists.
            return imageResId > 0;
        }

    }
}
