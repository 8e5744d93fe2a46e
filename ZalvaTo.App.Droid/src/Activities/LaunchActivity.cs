using Android.App;
using Android.OS;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// The launcher: opens the dashboard while the kept session is still valid, else sign-in.
    /// </summary>
    [Activity(Label = "", MainLauncher = true, NoHistory = true)]
    public class LaunchActivity : Activity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var isAuthenticated = DependencyContainer.Get<IAuthenticationManager>().IsAuthenticated;
            StartActivity(isAuthenticated ? DashboardActivity.NewIntent(this) : SignInActivity.NewIntent(this));
            Finish();
        }
    }
}
