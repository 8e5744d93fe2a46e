/*
 * Lists support articles for one SupportCategory. NewIntent stores the category as an extra under
 * "_category", and RetrieveExtras reads it back. ConfigureFragments passes it to a new
 * SupportArticlesFragment when none is found in the navigation host.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// SingleTop makes Android deliver a repeat launch to an instance already at the top of the
    /// task instead of creating a second one.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class SupportArticlesActivity : BaseActivity
    {
        #region Private fields

        SupportCategory _category;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, SupportCategory category)
        {
            var intent = new Intent(context, typeof(SupportArticlesActivity));
            intent.PutExtra(nameof(_category), category);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            _category = Intent.GetExtra<SupportCategory>(nameof(_category));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SupportArticlesFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // A found fragment is kept as it is and does not receive _category again.
                fragment = SupportArticlesFragment.NewInstance(_category);
                AddFragment<SupportArticlesViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
