/*
 * Hosts the MelleRiaDebug screen in a portrait-locked activity with a single fragment and no
 * launch extras.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class MelleRiaDebugActivity : BaseActivity
    {

        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(MelleRiaDebugActivity));
            return intent;
        }

        /// <summary>
        /// Opts this screen out of the support action bar by overriding the base flag with false.
        /// </summary>
        protected override bool DisplaySupportActionBar => false;

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<MelleRiaDebugFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = MelleRiaDebugFragment.NewInstance();
                AddFragment<MelleRiaDebugViewModel>(fragment);
            }
            // GetScreenViewModel defers to the fragment, so it yields whatever view model the
            // fragment holds when called.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
