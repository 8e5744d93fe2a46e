/*
 * Holds the Application passed in at construction; the container builds it with App.Instance.
 */
using Android.App;
using ZalvaTo.App.Droid.Providers.Interfaces;

namespace ZalvaTo.App.Droid.Providers
{
    public class ApplicationProvider : IApplicationProvider
    {
        public Application Application { get; private set; }

        public ApplicationProvider(Application application)
        {
            Application = application;
        }
    }
}
