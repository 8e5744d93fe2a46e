/*
 * Follows the app's activity and fragment lifecycles to expose the current activity and fragment,
 * and hands out tasks that complete when a given activity or fragment type next resumes. The
 * tracker moves its fragment callbacks to each resumed activity's support fragment manager.
 * CanUpdateUI turns false when the current activity saves its state and true again on the next
 * resume. That resume also completes any pending WhenActivityFinished and WhenCanUpdateUI tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Android.App;
using Android.OS;

using AndroidX.AppCompat.App;
using AndroidX.Fragment.App;

using Fragment = AndroidX.Fragment.App.Fragment;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;

namespace ZalvaTo.App.Droid.Utils
{
	public class ActivityTracker : FragmentManager.FragmentLifecycleCallbacks, Application.IActivityLifecycleCallbacks
	{
		public Activity CurrentActivity { get; private set; }
		public Fragment CurrentFragment { get; private set; }
		public AppCompatActivity CurrentCompatActivity => CurrentActivity as AppCompatActivity;

		/// <summary>
		/// One pending source per exact runtime type. Repeated calls for the same type share a
		/// task, and a subclass's resume does not complete it.
		/// </summary>
		private Dictionary<Type, TaskCompletionSource<Activity>> _activityStartSources = new Dictionary<Type, TaskCompletionSource<Activity>>();
		private Dictionary<Type, TaskCompletionSource<Fragment>> _fragmentShownSources = new Dictionary<Type, TaskCompletionSource<Fragment>>();
		private TaskCompletionSource<bool> _activityFinishedSource;

		private TaskCompletionSource<bool> _canUpdateUISource;
		public bool CanUpdateUI { get; private set; }

		public Task<Activity> WhenActivityShown(Type activityType)
		{
			if (!_activityStartSources.ContainsKey(activityType))
			{
				_activityStartSources[activityType] = new TaskCompletionSource<Activity>();
			}

			return _activityStartSources[activityType].Task;
		}

		public Task<Fragment> WhenFragmentShown(Type fragmentType)
		{
			if (!_fragmentShownSources.ContainsKey(fragmentType))
			{
				_fragmentShownSources[fragmentType] = new TaskCompletionSource<Fragment>();
			}

			return _fragmentShownSources[fragmentType].Task;
		}

		public Task WhenActivityFinished()
		{
			// Completes on the next OnActivityResumed of any activity; callers before then share
			// one task.
			_activityFinishedSource = _activityFinishedSource ?? new TaskCompletionSource<bool>();
			return _activityFinishedSource.Task;
		}

		public Task WhenCanUpdateUI()
		{
			// Only valid while the UI is blocked. Calling it when CanUpdateUI is true throws
			// instead of returning a completed task.
			if (!CanUpdateUI)
			{
				_canUpdateUISource = _canUpdateUISource ?? new TaskCompletionSource<bool>();
			}
			else
			{
				throw new InvalidOperationException("Call to WhenCanUpdateUI when the UI is already in an updatable state.");
			}

			return _canUpdateUISource.Task;
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			CurrentActivity = null;
		}

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			CurrentActivity = activity;
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
			if (CurrentCompatActivity != null)
			{
				// Detaches from the previous activity's fragment manager before switching, so
				// fragment callbacks come from one activity at a time.
				CurrentCompatActivity.SupportFragmentManager.UnregisterFragmentLifecycleCallbacks(this);
			}

			CurrentActivity = activity;
			CanUpdateUI = true;

			if (CurrentCompatActivity != null)
			{
				// Passing true also reports fragments nested inside other fragments.
				CurrentCompatActivity.SupportFragmentManager.RegisterFragmentLifecycleCallbacks(this, true);
			}

			if (_activityStartSources.ContainsKey(activity.GetType()))
			{
				var source = _activityStartSources[activity.GetType()];
				// The entry is removed before SetResult because continuations may run inline, and
				// a new wait for the same type must get a fresh source.
				_activityStartSources.Remove(activity.GetType());
				source.SetResult(activity);
			}

			if (_activityFinishedSource != null)
			{
				var source = _activityFinishedSource;
				_activityFinishedSource = null;
				source.SetResult(true);
			}

			if (_canUpdateUISource != null)
			{
				var source = _canUpdateUISource;
				_canUpdateUISource = null;
				source.SetResult(true);
			}
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
			if (activity == CurrentActivity)
			{
				// Saves from other activities leave the flag untouched.
				CanUpdateUI = false;
			}
		}

		public void OnActivityStarted(Activity activity)
		{
		}

		public void OnActivityStopped(Activity activity)
		{
		}

		public override void OnFragmentResumed(FragmentManager fragmentManager, Fragment fragment)
		{
			base.OnFragmentResumed(fragmentManager, fragment);

			if (_fragmentShownSources.ContainsKey(fragment.GetType()))
			{
				var source = _fragmentShownSources[fragment.GetType()];
				_fragmentShownSources.Remove(fragment.GetType());
				source.SetResult(fragment);
			}

			CurrentFragment = fragment;
		}
	}
}
