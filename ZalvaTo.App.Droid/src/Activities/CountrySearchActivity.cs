/*
 * Hosts the country search screen in the activity's frame layout. It hides the support action bar
 * and turns off back-press tracking. NewIntent carries no extras, so the search starts with no
 * input from the caller.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "",  ScreenOrientation = ScreenOrientation.Portrait)]
    public class CountrySearchActivity : BaseActivity
    {
        /// <summary>
        /// Both overrides return false for this screen only; other activities keep whatever the
        /// base class gives.
        /// </summary>
        protected override bool DisplaySupportActionBar => false;

        protected override bool TracksBackPress => false;

        public static Intent NewIntent(Context context)
        {
            return new Intent(context, typeof(CountrySearchActivity));
        }

        protected override void ConfigureFragments()
        {
            // An existing CountrySearchFragment is reused; a new one is created and added only
            // when none is found.
            var fragment = FindFragment<CountrySearchFragment>(Resource.Id.Activity_FrameLayout);
			
            if (fragment == null)
            {
                fragment = CountrySearchFragment.NewInstance();
                AddFragment<CountrySearchViewModel>(fragment, Resource.Id.Activity_FrameLayout);
            }

            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
