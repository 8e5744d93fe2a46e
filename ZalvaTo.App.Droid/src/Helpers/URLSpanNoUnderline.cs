/*
 * Link span that draws without an underline and routes taps to a host view.
 */
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace ZalvaTo.App.Droid.Helpers
{
    public class URLSpanNoUnderline : URLSpan
    {

        private readonly View _itemView;
        public URLSpanNoUnderline(string url, View itemView) : base(url)
        {
            _itemView = itemView;
        }

        public override void UpdateDrawState(TextPaint ds)
        {
            base.UpdateDrawState(ds);
            ds.UnderlineText = false;
        }

        /// <summary>
        /// URLSpan's own URL handling is never called; a tap clicks the stored view, or does
        /// nothing if that view is null.
        /// </summary>
        public override void OnClick(View widget)
        {
            _itemView?.PerformClick();
        }
    }
}
