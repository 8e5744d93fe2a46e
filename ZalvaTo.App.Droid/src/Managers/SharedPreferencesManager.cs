/*
 * Implements ILocalStorageManager on one Android SharedPreferences file, opened once with mode 0
 * (private) and one editor reused for all writes. Each Put commits synchronously, so the value is
 * saved before the call returns. Objects are kept as JSON strings through Newtonsoft.Json.
 */
using Android.Content;
using ZalvaTo.App.Droid.Managers;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using System;
using System.Text;
using Newtonsoft.Json;

namespace ZalvaTo.App.Droid.Managers
{
    public class SharedPreferencesManager : ILocalStorageManager
    {
        private const string PreferencesName = "MelleRiaPreferences";

        private readonly ISharedPreferences _sharedPreferences;
        private readonly ISharedPreferencesEditor _editor;

        public SharedPreferencesManager(IApplicationManager applicationManager)
        {
            _sharedPreferences = applicationManager.Application.GetSharedPreferences(PreferencesName, 0);
            _editor = _sharedPreferences.Edit();
        }

        public string GetString(string key)
        {
            // Returns null when the key has never been stored.
            return _sharedPreferences.GetString(key, null);
        }

        public bool GetBoolean(string key, bool defaultValue)
        {
            return _sharedPreferences.GetBoolean(key, defaultValue);
        }

        public int GetInt(string key, int defaultValue)
        {
            return _sharedPreferences.GetInt(key, defaultValue);
        }

        public object GetObject(string key)
        {
            // A missing key yields an empty string, which deserializes to null. Without a target
            // type, Newtonsoft returns JSON tokens rather than the original class, so callers must
            // convert the result themselves.
            var objString = _sharedPreferences.GetString(key, String.Empty);
            var deserializedObject = Newtonsoft.Json.JsonConvert.DeserializeObject(objString);
            return deserializedObject;           
        }

        public void PutString(string key, string value)
        {
            _editor.PutString(key, value);
            // Commit writes to disk before returning, which blocks the calling thread for the
            // write.
            _editor.Commit();
        }

        public void PutBoolean(string key, bool value)
        {
            _editor.PutBoolean(key, value);
            _editor.Commit();
        }

        public void PutInt(string key, int value)
        {
            _editor.PutInt(key, value);
            _editor.Commit();
        }

        public void PutObject<Key, Value>(ref Key key, ref Value value)
        {            
            // The key is cast with as, so a key that is not a string becomes null. The ref
            // parameters are only read, never reassigned.
            var objString = key as string;            
            var serializedObj = Newtonsoft.Json.JsonConvert.SerializeObject(value);

            _editor.PutString(objString, serializedObj);
            _editor.Commit();
        }
    }
}
