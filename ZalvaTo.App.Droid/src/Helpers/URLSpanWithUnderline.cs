/*
 * Clickable span that keeps ClickableSpan's default underline and forwards a tap to the stored
 * view's click, skipped when that view is null.
 */
using Android.Text;
using Android.Text.Style;
using Android.Views;

namespace ZalvaTo.App.Droid.Helpers
{
    public class URLSpanWithUnderline : ClickableSpan
    {
        private readonly View _itemView;
        
        public URLSpanWithUnderline(View itemView)
        {
            _itemView = itemView;
        }
        
        public override void OnClick(View widget)
        {
            _itemView?.PerformClick();
        }
    }
}
