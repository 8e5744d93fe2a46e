/*
 * Hosts the current statement screen. A CurrentStatementFragment goes into the frame layout and
 * its view model becomes the screen's view model. The class is also tagged with a navigation item
 * type.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// Portrait only, and marked with NavItemType.CurrentStatement through
    /// PresentationIdentifierAttribute.
    /// </summary>
    [Activity(Label = "",  ScreenOrientation = ScreenOrientation.Portrait)]
    [PresentationIdentifierAttribute(NavItemType.CurrentStatement)]
    public class CurrentStatementActivity : BaseActivity
    {
        public static Intent NewIntent(Context context)
        {
            return new Intent(context, typeof(CurrentStatementActivity));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<CurrentStatementFragment>(Resource.Id.Activity_FrameLayout);
			
            // A fragment already in the container is kept; otherwise a new one is created and
            // registered with its view model type.
            if (fragment == null)
            {
                fragment = CurrentStatementFragment.NewInstance();
                AddFragment<CurrentStatementViewModel>(fragment, Resource.Id.Activity_FrameLayout);
            }

            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
