/*
 * Asks the system only for the permissions that are not yet granted. The activity and name list
 * are static, so each NewInstance call replaces them for every existing request object, and Ask
 * always uses the most recent pair. Ask returns the same object so calls can be chained. The
 * result arrives later through the activity's permission result callback, under the given request
 * code.
 */
using System.Collections.Generic;
using Android.Util;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace ZalvaTo.App.Droid.RunTimePermissions
{
    public class PermissionRequestObject
    {
        private static readonly string TAG = typeof(PermissionRequestObject).Name;
        private static AppCompatActivity _activity;
        private static List<string> _permissionNames;

        public static PermissionRequestObject NewInstance(AppCompatActivity activity, List<string> permissionNames)
        {
            _activity = activity;
            _permissionNames = permissionNames;
            return new PermissionRequestObject();
        }

        public PermissionRequestObject Ask(int reqCode)
        {
            // For example, for CAMERA and LOCATION with CAMERA already granted, only LOCATION is
            // requested. When all are granted, no dialog is shown.
            var permissionsRequested = FilterNotGrantedPermissions(_permissionNames);

            if (permissionsRequested.Count > 0)
            {
                Log.Info(TAG, "PermissionRequestObject()Asking for permission");

                ActivityCompat.RequestPermissions(_activity, permissionsRequested.ToArray(), reqCode);
            }
            else
            {
                Log.Info(TAG, "PermissionRequestObject()No need to ask for permission");
            }

            return this;
        }

        private List<string> FilterNotGrantedPermissions(List<string> permissionsRequested)
        {
            // The method works on a copy, so the caller's list is not changed. Remove drops one
            // matching name per granted item, so duplicate granted names are all removed.
            var notGranted = new List<string>(permissionsRequested);

            for (int i = 0; i < permissionsRequested.Count; i++)
            {
                if (ContextCompat.CheckSelfPermission(_activity, permissionsRequested[i]) ==
                    Android.Content.PM.Permission.Granted)
                {
                    notGranted.Remove(permissionsRequested[i]);
                }
            }

            return notGranted;
        }
    }
}
