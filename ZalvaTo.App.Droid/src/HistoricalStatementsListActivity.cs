/*
 * Registers a portrait-only activity for the history navigation item and fills its body frame with
 * the historical statements list fragment, exposing that fragment's view model as the screen view
 * model.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

[Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
[PresentationIdentifier(NavItemType.History)]
public class HistoricalStatementsListActivity : BaseActivity
{
    public static Intent NewIntent(Context context) => new Intent(context, typeof(HistoricalStatementsListActivity));

    protected override void ConfigureFragments()
    {
        // Reusing a fragment already in the frame keeps a recreated activity from stacking a
        // second copy.
        var fragment = FindFragment<HistoricalStatementsListFragment>(Resource.Id.body_content_frame);
        if (fragment == null)
        {
            fragment = HistoricalStatementsListFragment.NewInstance();
            AddFragment<HistoricalStatementsListViewModel>(fragment, Resource.Id.body_content_frame);
        }
        GetScreenViewModel = () => fragment.ViewModel;
    }
}
