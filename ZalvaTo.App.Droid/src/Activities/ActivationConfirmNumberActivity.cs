/*
 * Hosts the activation step that confirms a phone number. NewIntent packs a device and its
 * activation details into the launching intent, RetrieveExtras reads them back under the same
 * keys, and ConfigureFragments passes them to a new ActivationConfirmNumberFragment. The screen's
 * view model is then reached through that fragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivationConfirmNumberActivity : BaseActivity
    {
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;

        /// <summary>
        /// Each key here must match the key read in RetrieveExtras, or that field stays unset.
        /// </summary>
        public static Intent NewIntent(Context context, DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            var intent = new Intent(context, typeof(ActivationConfirmNumberActivity));
            intent.PutExtra("_device", device);
            intent.PutExtra("_activationDetails", activationDetails);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _device = Intent.GetExtra<DeviceV2>("_device");
            _activationDetails = Intent.GetExtra<ActivationDetailsDTO>("_activationDetails");
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<ActivationConfirmNumberFragment>(Resource.Id.screenContainer);
            // A fragment already in the container, as after Android recreates the activity, is
            // reused, so the extras are used only when a new fragment has to be built.
            if (fragment == null)
            {
                fragment = ActivationConfirmNumberFragment.NewInstance(_device, _activationDetails);
                AddFragment<ActivationConfirmNumberViewModel>(fragment, Resource.Id.screenContainer);
            }
            // The lambda reads fragment.ViewModel each time it is called, not once at assignment.
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
