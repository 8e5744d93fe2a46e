/*
 * Hosts a GlobalServicesFragment in the dynamic_fragment container and takes no intent extras.
 * ConfigureFragments reuses a fragment that is already present after recreation rather than adding
 * another, then points GetScreenViewModel at that fragment's view model.
 */
using Android.Content;
using Android.Views;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.App.Droid.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class GlobalServicesActivity : BaseActivity
    {
        #region Activity Methods
        public static Intent NewIntent(Context context)
        {
            var intent = new Intent(context, typeof(GlobalServicesActivity));

            return intent;
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<GlobalServicesFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = GlobalServicesFragment.NewInstance();
                AddFragment<GlobalServicesViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            // Captures whichever fragment was found or created, so both paths supply the view
            // model.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
