using Android.Content;
using Newtonsoft.Json;

namespace ZalvaTo.App.Droid.Extensions
{
    public static class IntentExtensions
    {
        /// <summary>
        /// Stores the extra as a JSON string, like BundleExtensions.PutArg; a string as it is, which GetExtra returns as is.
        /// A callback (a delegate) cannot travel in an extra and is stored as null.
        /// </summary>
        public static Intent PutExtra<T>(this Intent intent, string key, T extra)
        {
            return intent.PutExtra(key, extra as string ?? JsonConvert.SerializeObject(extra is System.Delegate ? null : extra));
        }

        public static T GetExtra<T>(this Intent intent, string key)
        {
            // A value put with a typed PutExtra overload (a plain string, for one) is returned as is.
            switch (intent?.Extras?.Get(key))
            {
                case T value:
                    return value;
                case string json:
                    return JsonConvert.DeserializeObject<T>(json);
                default:
                    return default(T);
            }
        }
    }
}
