/*
 * Shows the activation status of a line, passing a device, activation details, a landline flag and
 * an optional prospect IMEI from the launching intent to the fragment. NewIntent stores each value
 * under the name of its matching field, and RetrieveExtras reads them back under the same keys.
 * ConfigureFragments hands them to a new fragment only when none is found in the container.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class LineActivationStatusActivity : BaseActivity
    {
        private DeviceV2 _device;

        private ActivationDetailsDTO _activationDetails;

        private bool _isLandline;

        private string _prospectDeviceIMEI;

        /// <summary>
        /// Keys come from nameof on the fields, so renaming a field changes its extra key in the
        /// writer and the reader at once.
        /// </summary>
        public static Intent NewIntent(Context context, DeviceV2 device, ActivationDetailsDTO activationDetails, bool isLandline, string prospectDeviceIMEI = null)
        {
            
            var intent = new Intent(context, typeof(LineActivationStatusActivity));
            intent.PutExtra(nameof(_device), device);
            intent.PutExtra(nameof(_activationDetails), activationDetails);
            intent.PutExtra(nameof(_isLandline), isLandline);
            intent.PutExtra(nameof(_prospectDeviceIMEI), prospectDeviceIMEI);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _device = Intent.GetExtra<DeviceV2>(nameof(_device));
            _activationDetails = Intent.GetExtra<ActivationDetailsDTO>(nameof(_activationDetails));
            // A missing landline extra reads as false.
            _isLandline = Intent.GetBooleanExtra(nameof(_isLandline), false);
            _prospectDeviceIMEI = Intent.GetExtra<string>(nameof(_prospectDeviceIMEI));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<LineActivationStatusFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // These values are used only when the fragment is first created; a fragment found
                // in the container is not rebuilt with them.
                fragment = LineActivationStatusFragment.NewInstance(_device, _activationDetails, _isLandline, _prospectDeviceIMEI);
                AddFragment<LineActivationStatusViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }

        /// <summary>
        /// base.OnBackPressed is never called, so the default back handling is skipped entirely.
        /// </summary>
        public override void OnBackPressed()
        {
            //Stop the user from exiting this activity by using the back button.
        }
    }
}
