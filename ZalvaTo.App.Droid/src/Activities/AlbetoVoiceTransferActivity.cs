/*
 * Hosts the voice-transfer step of activation. A device and its activation details go from
 * NewIntent through the intent's extras into RetrieveExtras. ConfigureFragments then hands them to
 * an AlbetoVoiceTransferFragment, adding one only when the container is empty. GetScreenViewModel
 * then resolves to that fragment's ViewModel.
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
    public class AlbetoVoiceTransferActivity : BaseActivity
    {
        private DeviceV2 _device;
        private ActivationDetailsDTO _activationDetails;

        public static Intent NewIntent(Context context, DeviceV2 device, ActivationDetailsDTO activationDetails)
        {
            var intent = new Intent(context, typeof(AlbetoVoiceTransferActivity));
            intent.PutExtra("_device", device);
            intent.PutExtra("_activationDetails", activationDetails);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // These keys have to stay identical to the ones written in NewIntent.
            _device = Intent.GetExtra<DeviceV2>("_device");
            _activationDetails = Intent.GetExtra<ActivationDetailsDTO>("_activationDetails");
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<AlbetoVoiceTransferFragment>(Resource.Id.screenContainer);
            // After the activity is recreated the existing fragment is found here, so no second
            // copy is stacked in the container.
            if (fragment == null)
            {
                fragment = AlbetoVoiceTransferFragment.NewInstance(_device, _activationDetails);
                AddFragment<AlbetoVoiceTransferViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
