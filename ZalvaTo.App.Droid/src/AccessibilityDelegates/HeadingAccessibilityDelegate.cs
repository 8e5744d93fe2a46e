using Android.Views;
using Android.Views.Accessibility;

namespace ZalvaTo.App.Droid.AccessibilityDelegates
{
    /// <summary>
    /// Makes screen readers announce the host view as a heading.
    /// </summary>
    public class HeadingAccessibilityDelegate : View.AccessibilityDelegate
    {
        public override void OnInitializeAccessibilityNodeInfo(View host, AccessibilityNodeInfo info)
        {
            base.OnInitializeAccessibilityNodeInfo(host, info);
            info.Heading = true;
        }
    }
}
