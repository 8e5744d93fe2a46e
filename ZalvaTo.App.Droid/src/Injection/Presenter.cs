/*
 * Carries out the shared presenter's navigation requests on Android, using the static activity
 * tracker to find the current activity and to await activity and fragment changes. Pages are shown
 * only by starting activities, and deep links only by starting an intent for an activity instance.
 * Popping either pops the fragment back stack or finishes activities until a known activity is on
 * top. UI work is posted through the thread manager, and most entry points first wait until the
 * tracker reports that the UI can be updated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.Browser.CustomTabs;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.Presenter.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using Activity = Android.App.Activity;
using Object = Java.Lang.Object;
using Uri = Android.Net.Uri;

namespace ZalvaTo.App.Droid.Injection
{
    public class Presenter : PresenterBase
    {
        public const string DeepLinkNavigationKey = "DeepLinkNavigationKey";
        /// <summary>
        /// A single tracker is shared by every presenter instance and by the static callers that
        /// use it.
        /// </summary>
        public static ActivityTracker ActivityTracker { get; } = new ActivityTracker();

        private readonly string TAG = typeof(Presenter).Name;
        private readonly IThreadManager _threadManager;

        public Presenter(IThreadManager threadManager, IEmbeddedNavConfigService navConfigService,
            IAnalyticsManager analyticsManager)
            : base(System.Reflection.Assembly.GetExecutingAssembly(), navConfigService, analyticsManager)
        {
            _threadManager = threadManager;
        }

        /// <summary>
        /// Resolves the container type for the item and creates it with its parameterless
        /// constructor. The result is null when that type is not a Fragment.
        /// </summary>
        public Fragment InflateFragment(NavItemType identifier)
        {
            var type = GetContainerType(identifier);
            return NativeGetView(type) as Fragment;
        }

        public override async Task PopSelrania()
        {
            //this means chat standalone is running so close it
            while (!(ActivityTracker.CurrentActivity is BaseActivity))
            {
                // Each Finish is followed by waiting for the tracker to report the finish, so the
                // next loop test reads the activity that is now on top.
                ActivityTracker.CurrentActivity.Finish();
                await ActivityTracker.WhenActivityFinished();
            }
        }

        public override async Task PopPage()
        {
            // If there is no compat activity, the lifted comparison is false, so the current
            // activity is finished instead.
            if (ActivityTracker.CurrentCompatActivity?.SupportFragmentManager.BackStackEntryCount > 0)
            {
                _threadManager.InvokeOnMainThread(() =>
                {
                    ActivityTracker.CurrentCompatActivity.SupportFragmentManager.PopBackStackImmediate();
                });
            }
            else
            {
                _threadManager.InvokeOnMainThread(ActivityTracker.CurrentActivity.Finish);
                await ActivityTracker.WhenActivityFinished();
            }
        }

        public string GetFragmentTag(NavItemType identifier)
        {
            var fragmentType = GetContainerType(identifier);
            return GetFragmentTag(fragmentType);
        }

        public string GetFragmentTag(Type fragmentType)
        {
            // The tag is the simple type name, so two fragment types with the same name in
            // different namespaces would get the same tag.
            return fragmentType.Name;
        }

        public override Task PopToRoot()
        {
            return PopToRoot(false);
        }

        /// <summary>
        /// Finishes activities until the dashboard is on top, then pops its back stack down to the
        /// first entry. The first entry's name is used both as a back stack name and as a fragment
        /// tag. When inclusive is false, the flag 0 keeps the root entry. When inclusive is true,
        /// the flag 1 (FragmentManager.POP_BACK_STACK_INCLUSIVE) removes it as well.
        /// </summary>
        private async Task PopToRoot(bool inclusive)
        {
            //this means chat standalone is running so close it
            while (!(ActivityTracker.CurrentActivity is DashboardActivity))
            {
                ActivityTracker.CurrentActivity.Finish();
                await ActivityTracker.WhenActivityFinished();
            }

            var fragmentManager = ActivityTracker.CurrentCompatActivity.SupportFragmentManager;

            if (fragmentManager.BackStackEntryCount > 0)
            {
                var rootId = fragmentManager.GetBackStackEntryAt(0).Name;
                // The root fragment's type is read before the pop so that the method can wait for
                // that fragment to be shown again. When inclusive is true, the type is null and
                // nothing is awaited.
                var fragmentType = inclusive ? null : fragmentManager.FindFragmentByTag(rootId).GetType();

                _threadManager.InvokeOnMainThread(() =>
                {
                    ActivityTracker.CurrentCompatActivity.SupportFragmentManager.PopBackStack(rootId,
                        inclusive ? 1 : 0);
                });

                if (fragmentType != null)
                {
                    await ActivityTracker.WhenFragmentShown(fragmentType);
                }
            }
        }

        /// <summary>
        /// Starts the activity from the current activity and waits until the tracker reports an
        /// activity of the requested type. Any exception is logged and null is returned instead.
        /// </summary>
        private async Task<object> PresentActivity(Type containerType, PresentationMode mode)
        {
            Activity activity = null;

            try
            {
                var intent = new Intent(ActivityTracker.CurrentActivity, containerType);

                _threadManager.InvokeOnMainThread(() => { ActivityTracker.CurrentActivity.StartActivity(intent); });

                activity = await ActivityTracker.WhenActivityShown(containerType);
            }
            catch (Exception e)
            {
                ZalvaTo.Lib.Core.Helpers.Logger.Error(TAG, $"Presenter({containerType.Name}) threw an exception of type", e);
            }

            return activity;
        }

        protected override async Task NativeDeepLink(List<object> deepLinkPath, Dictionary<string, string> data)
        {
            if (!ActivityTracker.CanUpdateUI)
            {
                await ActivityTracker.WhenCanUpdateUI();
            }

            // Only the last element of the path is used, and only when it is a BaseActivity
            // instance. For any other last element nothing happens.
            switch (deepLinkPath.LastOrDefault())
            {
                //Handle BaseActivity differently
                case BaseActivity type:
                    Intent intent;

                    // A handler builds its own intent from the deep link data. When the handler
                    // returns no Intent, nothing is started.
                    if (type is IHandleDeepLinkParams handler && data != null)
                    {
                        intent = handler.HandleDeepLinkParams(data) as Intent;
                    }
                    else
                    {
                        intent = new Intent(ActivityTracker.CurrentActivity, type.Class);
                    }

                    if (intent != null)
                    {
                        // The extra marks the started activity as opened from a deep link.
                        intent.PutExtra(DeepLinkNavigationKey, true);
                        ActivityTracker.CurrentActivity.StartActivity(intent);
                    }


                    break;
            }
        }

        protected override object NativeGetView(Type type)
        {
            // The type needs a public parameterless constructor, or CreateInstance throws.
            return Activator.CreateInstance(type);
        }

        protected override async Task NativeLaunchBrowser(string url)
        {
            // A default Custom Tabs builder is used, so the tab uses the browser's standard
            // appearance.
            var builder = new CustomTabsIntent.Builder();
            var customTabsIntent = builder.Build();

            customTabsIntent.LaunchUrl(ActivityTracker.CurrentActivity, Uri.Parse(url));
        }

        protected override async Task<object> NativePresentPage(Type containerType, PresentationMode mode = PresentationMode.Modal)
        {
            if (!ActivityTracker.CanUpdateUI)
            {
                await ActivityTracker.WhenCanUpdateUI();
            }

            object returnValue = null;

            // Only activity types are accepted. Anything else throws, and the caller receives the
            // error through the returned task.
            if (typeof(AndroidX.AppCompat.App.AppCompatActivity).IsAssignableFrom(containerType) ||
                typeof(Activity).IsAssignableFrom(containerType))
            {
                var activity = await PresentActivity(containerType, mode);
                returnValue = activity;
            }
            else
            {
                throw new ArgumentException(
                    $"{containerType.Name} is not an Activity and can't be presented by IPresenter.");
            }

            return returnValue;
        }

        /// <summary>
        /// This method is async void, so the InvalidOperationException below cannot reach the
        /// caller through a task.
        /// </summary>
        protected override async void NativePresentAlert(AlertOptions alert)
        {
            if (!ActivityTracker.CanUpdateUI)
            {
                await ActivityTracker.WhenCanUpdateUI();
            }

            if (ActivityTracker.CurrentCompatActivity != null)
            {
                _threadManager.InvokeOnMainThread(() => { ShowAlert(alert); });
            }
            else
            {
                throw new InvalidOperationException(
                    $"Cannot display a modal on {ActivityTracker.CurrentActivity.GetType().Name} because it doesn't have a SupportFragmentManager.");
            }
        }

        public void ShowAlert(AlertOptions alertOptions)
        {
            var activity = ActivityTracker.CurrentActivity;
            // No alert is shown when there is no current activity or it is finishing. Native
            // alerts use the platform dialog, and every other alert type uses the app's own alert.
            if (activity != null && activity.IsFinishing == false)
            {
                if (alertOptions.AlertType == AlertType.Native)
                {
                    activity?.DisplayNativeAlert(alertOptions);
                }
                else
                {
                    activity?.DisplayAlert(alertOptions);
                }
            }
        }
    }
}
