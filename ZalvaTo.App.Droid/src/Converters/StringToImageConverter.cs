/*
 * Shows a drawable named by a string in an ImageView and prefers a dark variant when dark mode is
 * on. Convert passes the name through HandleDarkMode. That method appends "_dark" and uses the new
 * name only if a drawable with that name exists. Convert then looks the final name up by
 * identifier, sets the image, and lastly asks ColorUtil for a tint color. The tint step reads the
 * conversion hint as a Context.
 */
using Android.Content;
using Android.Graphics;
using Android.Widget;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Converters;

namespace ZalvaTo.App.Droid.Converters
{
    public class StringToImageConverter : BaseConverter<string, ImageView>
    {
        private readonly ImageView _imageView;
        private readonly bool _isBanner;
        /// <summary>
        /// This is resolved once per converter from the container. If it is null, dark mode is
        /// treated as off.
        /// </summary>
        private readonly IApplicationManager _applicationManager = DependencyContainer.Get<IApplicationManager>();

        public StringToImageConverter(ImageView imageView, bool isBanner = false)
        {
            _imageView = imageView;
            _isBanner = isBanner;
        }

        protected override ImageView Convert(string lightThemeImageResourceId, object conversionHint)
        {
            string updatedImageResourceId = HandleDarkMode(lightThemeImageResourceId);
            // A null or empty name leaves the current image in place, but a tint is still
            // attempted.
            if (!string.IsNullOrEmpty(updatedImageResourceId))
            {
                // GetIdentifier searches the drawables in the view's own package for this name.
                int resourceID = _imageView.Resources.GetIdentifier(updatedImageResourceId, "drawable", _imageView.Context.PackageName);
                _imageView.SetImageResource(resourceID);
            }

            TryToUpdateTintColor(updatedImageResourceId, conversionHint);

            return _imageView;
        }

        private void TryToUpdateTintColor(string imageResourceId, object conversionHint)
        {
            try
            {
                // The hint is cast with as, so a hint that is not a Context arrives as null. Any
                // exception from tinting is caught and ignored, and the image stays untinted.
                Color? tintColor = ColorUtil.DetermineTintColor(conversionHint as Context, imageResourceId, _isBanner);

                if (tintColor != null)
                {
                    _imageView.SetColorFilter(tintColor.Value);
                }
            }
            catch (System.Exception)
            {
            }
        }

        private string HandleDarkMode(string lightThemeImageResourceId)
        {
            bool isDarkModeTurnedOn = _applicationManager?.IsDarkModeTurnedOn ?? false;
            if (isDarkModeTurnedOn && HasDarkThemeResource(lightThemeImageResourceId))
            {
                return GenerateDarkThemeImageResourceId(lightThemeImageResourceId);
            }

            return lightThemeImageResourceId;
        }

        private bool HasDarkThemeResource(string lightThemeImageResourceId)
        {
            string generatedDarkThemeImageResourceId = GenerateDarkThemeImageResourceId(lightThemeImageResourceId);
            return HasDarkThemeImageResource(generatedDarkThemeImageResourceId);
        }

        private string GenerateDarkThemeImageResourceId(string lightThemeImageResourceId)
        {
            // For example, "ic_bill" becomes "ic_bill_dark".
            string generatedDarkThemeImageResourceId = lightThemeImageResourceId + "_dark";
            return generatedDarkThemeImageResourceId;
        }

        private bool HasDarkThemeImageResource(string darkThemeImageResourceId)
        {
            int resourceId = _imageView.Resources.GetIdentifier(darkThemeImageResourceId, "drawable", _imageView.Context.PackageName);
            // Valid resource ids are positive, and GetIdentifier returns 0 when nothing matches,
            // so a value above 0 means the dark drawable exists.
            return resourceId > 0;
        }
    }
}
