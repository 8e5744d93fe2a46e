/*
 * Hosts the screen for getting a new number for one device. The device goes into the intent in
 * NewIntent and is read back in RetrieveExtras. ConfigureFragments passes it to a new
 * GetNewNumberFragment if the container has none, and then exposes that fragment's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "GetNewNumberActivity", ScreenOrientation = ScreenOrientation.Portrait)]
    public class GetNewNumberActivity : BaseActivity
    {
        private DeviceV2 _device;

        public static Intent NewIntent(Context context, DeviceV2 device)
        {
            var intent = new Intent(context, typeof(GetNewNumberActivity));
            intent.PutExtra("_device", device);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // ConfigureFragments uses this field, so extras must be read before fragments are
            // configured.
            _device = Intent.GetExtra<DeviceV2>("_device");
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<GetNewNumberFragment>(Resource.Id.screenContainer);
            // A fragment restored by Android is reused and the device is not passed again.
            if (fragment == null)
            {
                fragment = GetNewNumberFragment.NewInstance(_device);
                AddFragment<GetNewNumberViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
