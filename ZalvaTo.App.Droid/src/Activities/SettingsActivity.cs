/*
 * Hosts the settings screen, tagged NavItemType.Settings through PresentationIdentifier, and takes
 * no extras. ConfigureFragments adds a SettingsFragment only when none is found. It then sets the
 * localized title and the up arrow before exposing the view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Resources;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    [PresentationIdentifier(NavItemType.Settings)]
    public class SettingsActivity : BaseActivity
    {
        #region Static Methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(SettingsActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SettingsFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = SettingsFragment.NewInstance();
                AddFragment<SettingsViewModel>(fragment, Resource.Id.navigationHostFragment);
            }

            // These two steps sit outside the null check, so they run for a reused fragment as
            // well as for a new one.
            Title = LocalizedStrings.NavTitle_Settings;
            fragment.SetDisplaysUpArrow(true);

            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
