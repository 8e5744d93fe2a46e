/*
 * Shows the subcategories of one SupportCategory. NewIntent stores the category under the key
 * "_category", and RetrieveExtras reads it back. ConfigureFragments passes it to a new
 * SupportSubCategoriesFragment when none is found in the navigation host.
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
    /// SingleTop makes Android reuse an instance already at the top of the task for a repeat launch
    /// rather than stacking another.
    /// </summary>
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait, LaunchMode = LaunchMode.SingleTop)]
    public class SupportSubCategoriesActivity : BaseActivity
    {
        #region Private fields

        SupportCategory _category;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, SupportCategory category)
        {
            var intent = new Intent(context, typeof(SupportSubCategoriesActivity));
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
            var fragment = FindFragment<SupportSubCategoriesFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Only a newly created fragment receives _category; a found fragment keeps the
                // category it was built with.
                fragment = SupportSubCategoriesFragment.NewInstance(_category);
                AddFragment<SupportSubCategoriesViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
