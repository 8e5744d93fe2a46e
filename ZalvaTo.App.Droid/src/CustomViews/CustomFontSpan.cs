/*
 * Applies a typeface, built by FontManagerFactory for a given FontStyle, to the spanned text and
 * turns on subpixel text. The same settings are applied both when text is measured and when it is
 * drawn, so measured widths match the drawn glyphs.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Java.Lang;
using ZalvaTo.App.Droid.Factories;

namespace ZalvaTo.App.Droid.CustomViews
{
    public class CustomFontSpan : MetricAffectingSpan
    {
        private Typeface _typeface;

        public CustomFontSpan(Context context, FontStyle typefaceStyle)
        {
            _typeface = FontManagerFactory.CreateTypeface(context, typefaceStyle);
        }

        public override void UpdateMeasureState(TextPaint p)
        {
            p.SetTypeface(_typeface);
            p.Flags |= PaintFlags.SubpixelText;
        }

        public override void UpdateDrawState(TextPaint tp)
        {
            tp.SetTypeface(_typeface);
            tp.Flags |= PaintFlags.SubpixelText;
        }
    }
}
