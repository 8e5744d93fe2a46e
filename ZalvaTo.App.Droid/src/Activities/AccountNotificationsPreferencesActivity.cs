/*
 * Hosts the account notification preferences screen as one fragment inside a portrait-locked
 * activity. NewIntent builds a launch intent with no extras. ConfigureFragments keeps a fragment
 * already placed in activity_container, or creates and adds one when none is found, and then
 * exposes that fragment's view model.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class AccountNotificationsPreferencesActivity : BaseActivity
    {

        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(AccountNotificationsPreferencesActivity));
            return intent;
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<AccountNotificationsPreferencesFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = AccountNotificationsPreferencesFragment.NewInstance();
                AddFragment<AccountNotificationPreferencesViewModel>(fragment);
            }
            // The lambda reads fragment.ViewModel each time it is called, not once at assignment.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
