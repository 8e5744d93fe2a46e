/*
 * Sends accessibility events for screen readers: a spoken announcement, and focus events sent from
 * a view either at once or after a delay posted to the view. Announce builds and sends its event
 * from a background task, and sends nothing when the accessibility manager is missing or disabled.
 */
using System.Threading.Tasks;
using Android.Content;
using Android.Views;
using Android.Views.Accessibility;
using Java.Lang;
using Java.Util;

namespace ZalvaTo.App.Droid.Utils
{
    public static class AccessibilityUtil
    {
        public static void Announce(Context context, string announcement, int delayTime = 0)
        {
            if (context.GetSystemService(Android.Content.Context.AccessibilityService) is AccessibilityManager manager && manager.IsEnabled)
            {
                // The delay and the send run on a thread-pool task, so the caller returns at once
                // and never waits for the announcement.
                Task.Run(async () =>
                {
                    await Task.Delay(delayTime);
                    var e = AccessibilityEvent.Obtain();
                    e.EventType = EventTypes.Announcement;
                    // ClassName and PackageName identify the sender; the announcement itself goes
                    // into the event's text list as a Java string.
                    e.ClassName = context.Class.Name;
                    e.PackageName = context.PackageName;
                    e.Text.Add(new String(announcement));
                    manager.SendAccessibilityEvent(e);
                });
            }
        }

        /// <summary>
        /// With hasDelay, the event is sent after delayTime ms (2000 by default) on the UI
        /// thread; otherwise it is sent right away.
        /// </summary>
        public static void Focus(this View view, bool hasDelay = true, int delayTime = 2000)
        {
            if (hasDelay)
            {
                view?.PostDelayed(() =>
                {
                    view.SendAccessibilityEvent(EventTypes.ViewFocused);
                }, delayTime);
                return;
            }

            view.SendAccessibilityEvent(EventTypes.ViewFocused);
        }

        public static void AccessibilityFocus(View view, bool hasDelay = true)
        {
            // Unlike Focus, the delay here is fixed at 2000 ms, and the event asks for
            // accessibility focus rather than reporting that the view was focused.
            if (hasDelay)
            {
                view?.PostDelayed(() =>
                {
                    view.SendAccessibilityEvent(EventTypes.ViewAccessibilityFocused);
                }, 2000);
                return;
            }

            view.SendAccessibilityEvent(EventTypes.ViewAccessibilityFocused);
        }
    }
}
