/*
 * Hosts the screen for tracking multiple orders in a portrait-locked activity with no launch
 * extras and no support action bar. ConfigureFragments reuses a fragment already in
 * activity_container or adds a new one, then points GetScreenViewModel at it.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class TrackingMultipleOrdersActivity : BaseActivity
    {

        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(TrackingMultipleOrdersActivity));
            return intent;
        }

        protected override bool DisplaySupportActionBar => false;

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<TrackingMultipleOrdersFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = TrackingMultipleOrdersFragment.NewInstance();
                AddFragment<TrackingMultipleOrdersViewModel>(fragment);
            }
            // The view model is read from the fragment when the delegate is called, not when it is
            // assigned.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
