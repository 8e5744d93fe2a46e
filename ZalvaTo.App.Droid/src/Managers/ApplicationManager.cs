/*
 * Gives access to the Android Application object and chooses the app theme. Dark mode is on only
 * when the dynamic configuration feature flag and the system night mode both say so. SetAppTheme
 * applies the dark or light style to an activity based on that check.
 */
using Android.App;
using Android.App.Slices;
using Android.Content;
using Android.Content.Res;
using Microsoft.AppCenter.Analytics;
using ZalvaTo.App.Droid.Helpers;
using ZalvaTo.App.Droid.Managers.Interfaces;
using ZalvaTo.App.Droid.Providers.Interfaces;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using System.Net.Http;
using Xamarin.Essentials;

namespace ZalvaTo.App.Droid.Managers
{
    public class ApplicationManager : IApplicationManager
    {
        public ApplicationManager(Application application)
        {
            Application = application;
        }

        public Application Application { get; private set; }

        public bool IsDarkModeTurnedOn
        {
            get
            {
                // Both the flag and the UiModeManager are read on every access, so a change to
                // either one is seen the next time the theme is set.
                var isDarkModeToggleOn = DependencyContainer.Get<IDynamicConfigurationManager>().GetFeatureFlag(FeatureFlagType.darkMode);

                UiModeManager uiManager = (UiModeManager)Application.ApplicationContext.GetSystemService(Context.UiModeService);
                // Only UiNightMode.Yes counts; the automatic or unset night modes fall back to the
                // light theme.
                return isDarkModeToggleOn && uiManager.NightMode == UiNightMode.Yes;
            }
        }

        public void SetAppTheme(Activity activity)
        {

            var theme = IsDarkModeTurnedOn ? Resource.Style.AlbetoDark : Resource.Style.AlbetoLight;
            // A null activity is skipped. Android applies SetTheme only to views inflated after
            // the call, so it belongs before the content view is set.
            activity?.SetTheme(theme);
        }
    }

}
