/*
 * Opens the upgrade eligibility landing screen for one BaseDevice. NewIntent stores the device
 * under "_device", and RetrieveExtras reads it back after the base extras. ConfigureFragments
 * creates an UpgradeEligiblityLandingFragment from it when none is found in the navigation host.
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
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class UpgradeEligiblityLandingActivity : BaseActivity
    {
        #region Private fields

        BaseDevice _device;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, BaseDevice device)
        {
            var intent = new Intent(context, typeof(UpgradeEligiblityLandingActivity));
            intent.PutExtra(nameof(_device), device);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            // Base extras are read first, then the device.
            base.RetrieveExtras();

            _device = Intent.GetExtra<BaseDevice>(nameof(_device));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<UpgradeEligiblityLandingFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Uses whatever _device holds at this point, so RetrieveExtras must have set it. A
                // found fragment is not given the device again.
                fragment = UpgradeEligiblityLandingFragment.NewInstance(_device);
                AddFragment<UpgradeEligiblityLandingViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // Reads the fragment's ViewModel each time it is called.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
