/*
 * Forwards accessibility click actions on a view to the owner given at construction, and leaves
 * every other action to the default handling.
 */
using Android.OS;
using Android.Views;
using Android.Views.Accessibility;

namespace ZalvaTo.App.Droid.AccessibilityDelegates
{
    /// <summary>
    /// Hands a click made through an accessibility service to its owner.
    /// </summary>
    class ClickEventAccessibilityDelegate : View.AccessibilityDelegate
    {
        readonly IAccessibilityDelegate _owner;

        /// <summary>
        /// The owner may be null; clicks are then still consumed.
        /// </summary>
        public ClickEventAccessibilityDelegate(IAccessibilityDelegate owner)
        {
            _owner = owner;
        }

        public override bool PerformAccessibilityAction(View host, int action, Bundle args)
        {
            // Only the click action is redirected; scrolls, focus and the rest keep the platform
            // behaviour.
            if (action != AccessibilityNodeInfo.ActionClick)
            {
                return base.PerformAccessibilityAction(host, action, args);
            }
            _owner?.OnViewClickedViaAccessibility(host);
            // Returns true even with no owner, so the click counts as handled.
            return true;
        }
    }
}
