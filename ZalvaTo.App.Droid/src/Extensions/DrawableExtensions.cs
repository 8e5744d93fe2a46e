/*
 * Drawable helpers for three jobs: tinting a drawable with a colour resource, finding a drawable
 * resource id from its field name in Resource.Drawable, and rescaling a bitmap drawable to a size
 * given in dp.
 */
using System;
using System.Reflection;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using ZalvaTo.Lib.Core.Container;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class DrawableExtensions
    {
        public static void SetBackgroundColor(this Drawable drawable, Android.Content.Context context, int colorResource)
        {
            int colorResourceAsInt = AndroidX.Core.Content.ContextCompat.GetColor(context, colorResource);
            Color color = new Color(colorResourceAsInt);
            // SrcIn keeps the drawable's alpha and replaces its colour, so transparent areas stay
            // transparent.
            drawable.SetColorFilter(color, PorterDuff.Mode.SrcIn);
        }

        public static int DrawableForImageName(this string ImageName)
        {
            // The name must match a field of Resource.Drawable exactly. An unknown name gives a
            // null FieldInfo, and the next line then throws NullReferenceException.
            FieldInfo field = typeof(Resource.Drawable).GetField(ImageName);
            var intValue = (int)field.GetValue(null);
            return intValue;
        }

        public static BitmapDrawable SetDrawableToSize(this Drawable drawable, int widthInDp, int heighInDp)
        {
            if (drawable == null)
            {
                throw new Exception("Drawable is null. Cannot convert to Bitmap.");
            }

            Resources resources = DependencyContainer.Get<Managers.Interfaces.IApplicationManager>().Application.Resources;
            // Only BitmapDrawable works here. Any other drawable type makes the "as" cast give
            // null, and reading Bitmap then throws.
            Bitmap originalBitmap = (drawable as BitmapDrawable).Bitmap;
            // The dp sizes are converted to pixels, and the bitmap is scaled with filtering turned
            // on.
            Bitmap scaledBitmap = Bitmap.CreateScaledBitmap(originalBitmap, Utils.PixelsUtil.DpToPx(widthInDp), Utils.PixelsUtil.DpToPx(heighInDp), true);
            return new BitmapDrawable(resources, scaledBitmap);
        }
    }
}
