/*
 * Supplies device facts to shared code: a fixed API key, the manufacturer and model name, and a
 * device id that stays the same across calls. The id lives in private shared preferences. The
 * first call that finds none generates it from the injected GUID provider and saves it.
 */
using Android.Content;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using Android.OS;

namespace ZalvaTo.App.Droid.Managers
{
    public class DeviceManager : IDeviceManager
    {
        private const string APIKey = "12345";
        private const string DeviceIdKey = "deviceId";
        private const string PreferencesName = "MelleRiaPreferences";

        private readonly IApplicationManager _applicationManager;
        private readonly IGuidProvider _guidProvider;

        public DeviceManager(IApplicationManager applicationManager, IGuidProvider guidProvider)
        {
            _applicationManager = applicationManager;
            _guidProvider = guidProvider;
        }

        /// <summary>
        /// Always true here; no form factor is checked.
        /// </summary>
        public bool DeviceIsPhone => true;
        public ClientType ClientType { get; set; }
        public DeviceOSType Platform { get; set; }
        public string AppVersion { get; set; }
        /// <summary>
        /// Manufacturer and model joined by a single space, for example "Acme X200".
        /// </summary>
        public string DeviceName => $"{Build.Manufacturer} {Build.Model}";
        public string OSVersion { get; set; }

        public string GetAPIKey()
        {
            return APIKey;
        }

        public string GetDeviceId()
        {
            // Private mode keeps the preferences file readable only by this app.
            var prefs = _applicationManager.Application.GetSharedPreferences(PreferencesName, FileCreationMode.Private);
            var savedDeviceId = prefs.GetString(DeviceIdKey, null);

            // A null means no id has been stored yet; otherwise the stored id is returned
            // unchanged.
            if (savedDeviceId == null)
            {
                savedDeviceId = _guidProvider.NewGuid().ToString();
                var prefEditor = prefs.Edit();
                prefEditor.PutString(DeviceIdKey, savedDeviceId);
                // Commit writes the new id to storage synchronously, so the same value comes back
                // on later calls and after a restart.
                prefEditor.Commit();
            }

            return savedDeviceId;
        }
    }
}
