/*
 * Context helpers for two jobs. One opens a URL in whatever activity handles ACTION_VIEW. The
 * other shows a long custom toast pinned to the top of the screen just below the action bar, with
 * an icon and colours chosen by severity.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Net;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Core.Content;
using ZalvaTo.App.Droid.CustomViews;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class ContextExtensions
    {
        public static void NavigateToUrl(this Context context, string url)
        {
            // Uri here is Android.Net.Uri, not System.Uri.
            Uri uri = Uri.Parse(url);
            Intent intent = new Intent(Intent.ActionView, uri);
            context.StartActivity(intent);
        }

        public static void PresentToast(this Context context, View view, string message, ToastSeverity severity)
        {
            var inflater = LayoutInflater.FromContext(context);
            // The layout is inflated with the view found under custom_toast_layout_id inside the
            // passed view as its root argument.
            var inflatedLayout = inflater.Inflate(Resource.Layout.CustomToastLayout, view.FindViewById<ViewGroup>(Resource.Id.custom_toast_layout_id));
            var toastDescription = inflatedLayout.FindViewById<Caption2TextView>(Resource.Id.toast_description);
            var toastBackground = inflatedLayout.FindViewById<View>(Resource.Id.toast_background);
            var toastImageView = inflatedLayout.FindViewById<ImageView>(Resource.Id.toast_image);
            // ERROR uses the caution icon and alert colours. DEFAULT and SUCCESS share the
            // checkmark icon and success colours. Any other severity keeps the layout's own icon
            // and background.
            switch (severity)
            {
                case ToastSeverity.ERROR:
                    // DetermineTintColor can return null. In that case the matching background
                    // colour tints the icon instead.
                    toastImageView.SetColorFilter(ColorUtil.DetermineTintColor(context, "ki_caution_alert_f", false) ?? ColorUtil.GetColor(context, Resource.Color.alert_background));
                    toastImageView.SetImageResource("ki_caution_alert_f".DrawableForImageName());
                    toastBackground.Background = ContextCompat.GetDrawable(context, Resource.Color.alert_background);
                    break;
                case ToastSeverity.DEFAULT:
                case ToastSeverity.SUCCESS:
                    toastImageView.SetColorFilter(ColorUtil.DetermineTintColor(context, "ki_checkmark_circle_f", false) ?? ColorUtil.GetColor(context, Resource.Color.success_background));
                    toastImageView.SetImageResource("ki_checkmark_circle_f".DrawableForImageName());
                    toastBackground.Background = ContextCompat.GetDrawable(context, Resource.Color.success_background);
                    break;
            }

            var toast = new Toast(context);
            toastDescription.SetText(message, TextView.BufferType.Normal);
            toast.View = inflatedLayout;
            toast.Duration = ToastLength.Long;

            toast.SetGravity(GravityFlags.FillHorizontal | GravityFlags.Top, 0, 0);

            // The y offset is the theme's action bar height in pixels, or 0 if the theme does not
            // resolve that attribute. For example, 56dp on a screen with density 3 gives 168
            // pixels.
            var typedValue = new TypedValue();
            var actionBarHeight = 0;
            if (context.Theme.ResolveAttribute(Android.Resource.Attribute.ActionBarSize, typedValue, true))
            {
                actionBarHeight = TypedValue.ComplexToDimensionPixelSize(typedValue.Data, Resources.System.DisplayMetrics);
            }

            // This second SetGravity call supplies the computed offset, so the toast sits directly
            // under the action bar.
            toast.SetGravity(GravityFlags.FillHorizontal | GravityFlags.Top, 0, actionBarHeight);
            toast.Show();
        }
    }
}
