/*
 * Shows the list of historical statements through one fragment in a portrait-locked activity. The
 * launch intent carries no extras. ConfigureFragments reuses a fragment already in
 * activity_container or adds a new one, then wires GetScreenViewModel to it.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    [PresentationIdentifier(NavItemType.HistoricalStatementsList)]
    public class HistoricalStatementsListActivity : BaseActivity
    {

        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(HistoricalStatementsListActivity));
            return intent;
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<HistoricalStatementsListFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = HistoricalStatementsListFragment.NewInstance();
                AddFragment<HistoricalStatementsListViewModel>(fragment);
            }
            // The delegate returns the view model the fragment holds when it is called.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
