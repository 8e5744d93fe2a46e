/*
 * Stores any value in a Bundle as a JSON string under a key and reads it back, so the same type T
 * must be used on both sides.
 */
using Android.OS;
using Newtonsoft.Json;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class BundleExtensions
    {
        public static Bundle PutArg<T>(this Bundle bundle, string key, T arg)
        {
            // The bundle is returned so that several PutArg calls can be chained.
            bundle.PutString(key, JsonConvert.SerializeObject(arg));
            return bundle;
        }

        public static T GetArg<T>(this Bundle bundle, string key)
        {
            if (bundle.ContainsKey(key))
            {
                return JsonConvert.DeserializeObject<T>(bundle.GetString(key));
            }
            // A missing key yields default(T), for example null for a reference type or 0 for int,
            // rather than throwing.
            return default(T);
        }
    }
}
