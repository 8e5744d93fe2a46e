/*
 * Opens the data notification preferences screen in a portrait-locked activity that holds one
 * fragment. No extras are passed. ConfigureFragments first looks in activity_container, so a
 * fragment already present is kept, and only a missing one is created and added.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class DataNotificationsPreferencesActivity : BaseActivity
    {

        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(DataNotificationsPreferencesActivity));
            return intent;
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<DataNotificationsPreferencesFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = DataNotificationsPreferencesFragment.NewInstance();
                AddFragment<DataNotificationsPreferencesViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
