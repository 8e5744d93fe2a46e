/*
 * Hosts the prospect account screen. It takes no extras and only adds a ProspectAccountFragment to
 * the container, if none is there yet, then exposes that fragment's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ProspectAccountActivity : BaseActivity
    {
        public static Intent NewIntent(Context context)
        {
            return new Intent(context, typeof(ProspectAccountActivity));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ProspectAccountFragment>(Resource.Id.screenContainer);
            // Checking first stops a second fragment from being added when Android recreates the
            // activity.
            if (fragment == null)
            {
                fragment = ProspectAccountFragment.NewInstance();
                AddFragment<ProspectAccountViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
