/*
 * Colours either the progress layer or the background layer of a ProgressBar's layered drawable
 * from a colour resource. Both public methods route through SetColor with the matching platform
 * layer id.
 */
using Android.Content;
using Android.Graphics.Drawables;
using Android.Widget;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class ProgressBarExtensions
    {
        public static void SetProgressTrackColor(this ProgressBar progressBar, Context context, int colorResource)
        {
            SetColor(progressBar, context, global::Android.Resource.Id.Progress, colorResource);
        }

        public static void SetBackgroundTrackColor(this ProgressBar progressBar, Context context, int colorResource)
        {
            SetColor(progressBar, context, global::Android.Resource.Id.Background, colorResource);
        }

        private static void SetColor(ProgressBar progressBar, Context context, int layerId, int colorResource)
        {
            // The progress drawable must be a LayerDrawable, or the cast throws. A layer id that
            // is not present returns null, and the tint call on the next line then throws.
            var drawable = ((LayerDrawable)progressBar.ProgressDrawable).FindDrawableByLayerId(layerId);
            // The tint is applied through DrawableExtensions.SetBackgroundColor, which uses an
            // SrcIn colour filter.
            drawable.SetBackgroundColor(context, colorResource);
        }
    }
}
