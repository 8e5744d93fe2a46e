/*
 * Checks and requests Android runtime permissions for phone state and fine location, and keeps two
 * prompt-related flags in local storage. Requests and checks go through PermissionUtil against the
 * activity that ActivityTracker exposes at the moment of the call. The status methods combine the
 * granted check with the rationale flag and with the caller's knowledge of whether a request has
 * already been shown. That third input is what separates "never asked" from "don't ask again".
 */
using AndroidX.AppCompat.App;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.App.Droid.RunTimePermissions;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using System.Collections.Generic;

namespace ZalvaTo.App.Droid.Managers
{
    public class PermissionsManager : IPermissionsManager
    {
        //Request codes values need to be less than 65536
        private const int REQUEST_PHONE_AND_LOCATION_CODE = 2;
        private const string PERMISSION_LOCATION = global::Android.Manifest.Permission.AccessFineLocation;
        private const string PERMISSION_PHONE = global::Android.Manifest.Permission.ReadPhoneState;

        private const string PermissionsContextPromptsViewAlreadyDisplayedKey = "PermissionsContextPromptsViewAlreadyDisplayed";
        private const string UserOptedForDontAskAgainPermissionsPromptsKey = "UserOptedForDontAskAgainPermissionsPrompts";

        private readonly ILocalStorageManager _localStorageManager;

        public PermissionsManager(ILocalStorageManager localStorageManager)
        {
            _localStorageManager = localStorageManager;
        }

        public bool PermissionsContextPromptsViewAlreadyDisplayed
        {
            // The null-conditional operators make this getter return false, and the setter do
            // nothing, when no storage manager was supplied.
            get { return _localStorageManager?.GetBoolean(PermissionsContextPromptsViewAlreadyDisplayedKey, false) ?? false; }
            set { _localStorageManager?.PutBoolean(PermissionsContextPromptsViewAlreadyDisplayedKey, value); }
        }

        public bool UserOptedForDontAskAgainPermissionsPrompts
        {
            get { return _localStorageManager.GetBoolean(UserOptedForDontAskAgainPermissionsPromptsKey, false); }
            set { _localStorageManager.PutBoolean(UserOptedForDontAskAgainPermissionsPromptsKey, value); }
        }

        public void HandlePhoneAndLocationRunTimePermissions()
        {
            PermissionObject androidPermissionsObject = PermissionUtil.With(CurrentActivity);
            // Both permissions go into one request under one request code, so the system shows
            // them together.
            PermissionRequestObject permissionRequestObject = androidPermissionsObject.Request(new List<string> { PERMISSION_PHONE, PERMISSION_LOCATION });
            permissionRequestObject.Ask(REQUEST_PHONE_AND_LOCATION_CODE);
        }

        public PermissionStatus GetLocationPermissionStatus(bool permissionRequestDisplayed = false)
        {
            bool granted = PermissionUtil.CheckRequestPermissionGranted(CurrentActivity, PERMISSION_LOCATION);
            bool rational = PermissionUtil.GetRequestRational(PERMISSION_LOCATION, CurrentActivity);

            // Android reports no rationale both before the first request and after the user chose
            // "don't ask again", so the caller's permissionRequestDisplayed decides between them.
            // For example, not granted, no rationale and displayed true gives
            // PermissionDontAskAgain; the same with displayed false gives PermissionNotRequested.
            // Not granted with a rationale means a plain earlier denial.
            if (granted)
            {
                return PermissionStatus.PermissionGranted;
            }
            else if (!granted & rational)
            {
                return PermissionStatus.PermissionDenied;
            }
            else if (!granted && !rational)
            {
                return !permissionRequestDisplayed ? PermissionStatus.PermissionNotRequested : PermissionStatus.PermissionDontAskAgain;
            }
            return PermissionStatus.PermissionNotRequested;
        }

        /// <summary>
        /// Same mapping as GetLocationPermissionStatus, applied to the phone-state permission;
        /// changes to one should be mirrored in the other.
        /// </summary>
        public PermissionStatus GetPhonePermissionStatus(bool permissionRequestDisplayed = false)
        {
            bool granted = PermissionUtil.CheckRequestPermissionGranted(CurrentActivity, PERMISSION_PHONE);
            bool rational = PermissionUtil.GetRequestRational(PERMISSION_PHONE, CurrentActivity);

            if (granted)
            {
                return PermissionStatus.PermissionGranted;
            }
            else if (!granted & rational)
            {
                return PermissionStatus.PermissionDenied;
            }
            else if (!granted && !rational)
            {
                return !permissionRequestDisplayed ? PermissionStatus.PermissionNotRequested : PermissionStatus.PermissionDontAskAgain;
            }
            return PermissionStatus.PermissionNotRequested;
        }

        public AppCompatActivity CurrentActivity
        {
            // Read fresh on each access, so permission calls use whichever compat activity is
            // current at call time.
            get { return ActivityTracker.CurrentCompatActivity; }
        }
    }
}
