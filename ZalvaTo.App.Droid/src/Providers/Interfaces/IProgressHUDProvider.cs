/*
 * Contract for showing a loading overlay on an activity and dismissing it, where the activity and
 * the completion callback are optional.
 */
using Android.App;
using System;
using System.Threading.Tasks;

namespace ZalvaTo.App.Droid.Providers.Interfaces
{
    public interface IProgressHUDProvider
    {
        Task ShowAsync(Activity activity, string loadingMessage = "");

        void Dismiss(Activity activity = null, Action completionAction = null);
    }
}
