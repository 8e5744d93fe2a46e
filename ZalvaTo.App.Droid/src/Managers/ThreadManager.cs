/*
 * Runs actions on a thread-pool thread or on the Android main thread.
 */
using ZalvaTo.Lib.Core.Managers.Interfaces;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.App.Droid.Managers
{
    public class ThreadManager : IThreadManager
    {
        public void InvokeOnBackgroundThread(Action action)
        {
            Task.Run(action);
        }

        public void InvokeOnMainThread(Action action)
        {
            // Off the main looper, the action is posted and runs later; on it, the action runs
            // immediately and synchronously.
            if (!Android.OS.Looper.MainLooper.Equals(Android.OS.Looper.MyLooper()))
            {
                var handler = new Android.OS.Handler(Android.OS.Looper.MainLooper);
                handler.Post(action);
            }
            else
            {
                action();
            }
        }
    }
}
