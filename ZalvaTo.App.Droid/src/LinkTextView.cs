/*
 * Shows a piece of text styled as a link. Setting LinkText wraps the whole string in two spans: an
 * underline span that gets this view, and a foreground colour taken from the current theme. It
 * then turns on link handling so taps reach those spans, while reading LinkText returns the view's
 * current text.
 */
using System;
using Android.Content;
using Android.Text;
using Android.Text.Method;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Utils;

namespace ZalvaTo.App.Droid
{
    public class LinkTextView : BodyTextView
    {
        public LinkTextView(Context context) : base(context)
        {

        }

        public LinkTextView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public LinkTextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public LinkTextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected LinkTextView(IntPtr handle, Android.Runtime.JniHandleOwnership owner) : base(handle, owner)
        {
        }
        public string LinkText
        {
            get
            {
                // Returns the displayed text, whatever set it, so it may differ from the last
                // value given to the setter.
                return Text;
            }
            set
            {
                var underlineSpan = new URLSpanWithUnderline(this);
                SpannableString spannableString = new SpannableString(value);
                // Both spans cover the whole string, for example [0, 5) for "Terms";
                // ExclusiveExclusive keeps text added later at either end outside the span.
                spannableString.SetSpan(underlineSpan, 0, spannableString.Length(), SpanTypes.ExclusiveExclusive);
                spannableString.SetSpan(new ForegroundColorSpan(ThemeUtil.GetThemeBasedColor(ColorResources.LinkColor)), 0, spannableString.Length(), SpanTypes.ExclusiveExclusive);

                TextFormatted = spannableString;
                LinksClickable = true;
                // Without a LinkMovementMethod, touches are not routed to the spans, so tapping
                // the text would do nothing.
                MovementMethod = new LinkMovementMethod();
            }
        }
    }
}
