/*
 * Gives access to the Android Application instance.
 */
using Android.App;

namespace ZalvaTo.App.Droid.Providers.Interfaces
{
    public interface IApplicationProvider
    {
        Application Application { get; }
    }
}
