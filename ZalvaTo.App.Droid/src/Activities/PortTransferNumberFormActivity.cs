/*
 * Hosts the form for porting or transferring an existing number, built on BaseEditFieldActivity.
 * NewIntent stores the selected carrier, the device and the list of carriers as extras.
 * RetrieveExtras reads them back, and ConfigureFragments passes them to a new
 * PortTransferNumberFormFragment when the container holds none.
 */
using System.Collections.Generic;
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
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class PortTransferNumberFormActivity : BaseEditFieldActivity
    {
        
        private DeviceV2 _device;
        private List<Carriers> _listOfCarriers;
        private string _selectedCarrierItem;

        /// <summary>
        /// The carrier selection comes first here, ahead of the device, and the fragment's
        /// NewInstance uses the same order.
        /// </summary>
        public static Intent NewIntent(Context context, string selectedCarrierItem, DeviceV2 device, List<Carriers> listOfCarriers)
        {
            var intent = new Intent(context, typeof(PortTransferNumberFormActivity));

            intent.PutExtra("_device", device);
            intent.PutExtra("_listOfCarriers", listOfCarriers);
            intent.PutExtra("_selectedCarrierItem", selectedCarrierItem);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _device = Intent.GetExtra<DeviceV2>("_device");
            _listOfCarriers = Intent.GetExtra<List<Carriers>>("_listOfCarriers");
            // The selected carrier is a plain string, so it is read with GetStringExtra, which
            // returns null if it is absent.
            _selectedCarrierItem = Intent.GetStringExtra("_selectedCarrierItem");
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<PortTransferNumberFormFragment>(Resource.Id.screenContainer);
            // A restored fragment is reused, so the extras matter only when the form is created
            // for the first time.
            if (fragment == null)
            {
                fragment = PortTransferNumberFormFragment.NewInstance( _selectedCarrierItem, _device, _listOfCarriers);
                AddFragment<PortTransferNumberFormViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
