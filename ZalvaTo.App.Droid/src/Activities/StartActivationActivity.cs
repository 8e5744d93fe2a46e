/*
 * Starts activation for a DeviceV2, with a flag named _isNDEL that defaults to false. NewIntent
 * writes both values as extras keyed by field name, and RetrieveExtras reads them after the base
 * extras. ConfigureFragments passes them to a new fragment when none is present.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class StartActivationActivity : BaseActivity
    {
        private DeviceV2 _device;

        private bool _isNDEL;

        public static Intent NewIntent(Context context, DeviceV2 device, bool isNDEL = false)
        {
            var intent = new Intent(context, typeof(StartActivationActivity));
            // Extras are looked up by key, so the order in which they are put does not matter for
            // reading.
            intent.PutExtra(nameof(_isNDEL), isNDEL);
            intent.PutExtra(nameof(_device), device);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _device = Intent.GetExtra<DeviceV2>(nameof(_device));
            // Without the flag extra, the value falls back to false, matching the NewIntent
            // default.
            _isNDEL = Intent.GetBooleanExtra(nameof(_isNDEL), false);
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<StartActivationFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = StartActivationFragment.NewInstance(_device, _isNDEL);
                AddFragment<StartActivationViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
