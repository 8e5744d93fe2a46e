/*
 * Declares a callback that receives the View clicked through accessibility actions.
 */
using Android.Views;

namespace ZalvaTo.App.Droid.AccessibilityDelegates
{
    interface IAccessibilityDelegate
    {
        void OnViewClickedViaAccessibility(View view);
    }
}
