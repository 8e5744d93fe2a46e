/*
 * Shows past data usage for one line, whose id is passed as a string extra under "_lineId".
 * RetrieveExtras reads it after the base extras. ConfigureFragments creates a
 * PastDataUsageFragment for that line unless one already exists in dynamic_fragment, and
 * GetScreenViewModel then returns that fragment's view model.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PastDataUsageActivity : BaseActivity
    {
        #region Variables
        private string _lineId;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, string lineId)
        {
            var intent = new Intent(context, typeof(PastDataUsageActivity));
            intent.PutExtra("_lineId", lineId);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // Uses the same key that NewIntent writes.
            _lineId = this.Intent.GetExtra<string>("_lineId");
        }
        #endregion

        #region BasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            PastDataUsageFragment fragment = this.FindFragment<PastDataUsageFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // The line id is used only here, for a new fragment; a restored one is kept as it
                // is.
                fragment = PastDataUsageFragment.NewInstance(_lineId);

                AddFragment<PastDataUsageViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
