/*
 * Static helpers for runtime permissions. With starts the fluent chain that goes through the
 * permission and request objects. CheckRequestPermissionGranted checks one permission and logs the
 * result. GetRequestRational reports whether the activity should show a rationale before asking
 * again.
 */
using Android.Util;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;

namespace ZalvaTo.App.Droid.RunTimePermissions
{
    public static class PermissionUtil
    {
        const string TAG = nameof(PermissionUtil);

        public static PermissionObject With(AppCompatActivity activity)
        {
            return new PermissionObject(activity);
        }

        public static bool CheckRequestPermissionGranted(Android.Content.Context context, string permission)
        {
            if (ContextCompat.CheckSelfPermission(context, permission) == Android.Content.PM.Permission.Granted)
            {
                Log.Info(TAG, permission + " permission Request Granted.");

                return true;
            }
            else
            {
                Log.Info(TAG, permission + " permission Request Denied");

                return false;
            }
        }

        /// <summary>
        /// This is false the first time a permission is asked and after the user has chosen not to
        /// be asked again.
        /// </summary>
        public static bool GetRequestRational(string permission, AppCompatActivity activity)
        {
            return activity.ShouldShowRequestPermissionRationale(permission);
        }
    }
}
