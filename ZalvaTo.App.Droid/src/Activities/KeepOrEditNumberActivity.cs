/*
 * Hosts the keep-or-edit number form, built on BaseEditFieldActivity. NewIntent stores a device,
 * its activation details and an edit-mode flag as extras. RetrieveExtras reads them back, and
 * ConfigureFragments gives all three to a new KeepOrEditNumberFragment, which is registered with a
 * KeepPhoneNumberFormViewModel. The screen view model comes from that fragment.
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
    public class KeepOrEditNumberActivity : BaseEditFieldActivity
    {
        
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;
        /// <summary>
        /// Passed to the fragment as its mode switch; it reads as false when the extra is absent.
        /// </summary>
        private bool _isEditYourNumber;

        public static Intent NewIntent(Context context, DeviceV2 device, ActivationDetailsDTO activationDetails, bool isEditYourNumber)
        {
            var intent = new Intent(context, typeof(KeepOrEditNumberActivity));
            intent.PutExtra("_device", device);
            intent.PutExtra("_activationDetails", activationDetails);
            intent.PutExtra("_isEditYourNumber", isEditYourNumber);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _device = Intent.GetExtra<DeviceV2>("_device");
            _activationDetails = Intent.GetExtra<ActivationDetailsDTO>("_activationDetails");
            _isEditYourNumber = Intent.GetBooleanExtra("_isEditYourNumber", false);
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<KeepOrEditNumberFragment>(Resource.Id.screenContainer);
            // Only a missing fragment is created from the extras; a restored one keeps the state
            // it already had.
            if (fragment == null)
            {
                fragment = KeepOrEditNumberFragment.NewInstance(_device, _activationDetails, _isEditYourNumber);
                // The view model type registered here is KeepPhoneNumberFormViewModel, which is
                // named differently from the fragment.
                AddFragment<KeepPhoneNumberFormViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
