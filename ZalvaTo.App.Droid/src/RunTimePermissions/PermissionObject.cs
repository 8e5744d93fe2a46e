/*
 * Binds an activity for permission checks and requests. Has checks a single permission at once.
 * Both Request overloads wrap the names in a request object that filters out already granted
 * permissions when asked. The single-name overload puts the name in a one-item list.
 */
using System.Collections.Generic;
using AndroidX.AppCompat.App;
using AndroidX.Core.Content;
using AndroidX.Fragment.App;

namespace ZalvaTo.App.Droid.RunTimePermissions
{
    /// <summary>
    /// Can request single or multiple permissions.
    /// </summary>
    public class PermissionObject
    {
        private readonly AppCompatActivity _activity;

        public PermissionObject(AppCompatActivity activity)
        {
            _activity = activity;
        }

        public bool Has(string permissionName)
        {
            return ContextCompat.CheckSelfPermission(_activity, permissionName) ==
                   Android.Content.PM.Permission.Granted;
        }

        public PermissionRequestObject Request(string permissionName)
        {
            List<string> permissions = new List<string>();
            permissions.Add(permissionName);
            return PermissionRequestObject.NewInstance(_activity, permissions);
        }

        public PermissionRequestObject Request(List<string> permissionNames)
        {
            return PermissionRequestObject.NewInstance(_activity, permissionNames);
        }
    }
}
