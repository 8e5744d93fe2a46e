/*
 * Styles a TextView's whole text as a link using an IStyle. It applies a URLSpanNoUnderline built
 * from the text and the view, a colour span, the style's typeface and a text size in sp.
 */
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Widget;
using ZalvaTo.App.Droid.Constants.Interfaces;
using ZalvaTo.App.Droid.Factories;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class TextViewExtensions
    {
        public static void SetLinkTrait(this TextView textView, Context context, IStyle webLinkStyle)
        {
            SpannableString spannableString = new SpannableString(textView.Text);
            // Both spans cover the full text, from 0 to its length. ExclusiveExclusive means text
            // inserted later at either end falls outside the spans.
            spannableString.SetSpan(new URLSpanNoUnderline(textView.Text, textView), 0, spannableString.Length(), SpanTypes.ExclusiveExclusive);
            spannableString.SetSpan(new ForegroundColorSpan(ColorUtil.GetColor(context, webLinkStyle.Color)), 0, spannableString.Length(), SpanTypes.ExclusiveExclusive);
            // BufferType.Spannable keeps the spans on the displayed text.
            textView.SetText(spannableString, TextView.BufferType.Spannable);
            textView.SetTypeface(new FontManagerFactory().ObtainTypeface(context, webLinkStyle.TypeFace), TypefaceStyle.Normal);
            // The size is read as scaled pixels, so it follows the user's font scale setting.
            textView.SetTextSize(ComplexUnitType.Sp, webLinkStyle.TextSize);
        }
    }
}
