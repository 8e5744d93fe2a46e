/*
 * Shows the result of a number verification. NewIntent puts the verified flag, device, carrier
 * choice, phone number, an optional reset callback and an optional carrier list into the intent.
 * RetrieveExtras reads each of them back under the same keys, and ConfigureFragments passes them
 * all to a new NumberVerificationStatusFragment. Back presses are overridden with an empty method.
 */
using System;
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
    public class NumberVerificationStatusActivity : BaseActivity
    {
        
        private DeviceV2 _device;
        private bool _isVerified;
        /// <summary>
        /// Comes from an extra, like every other field here, and is null when the caller gave no
        /// callback.
        /// </summary>
        private Action _resetAction;
        private string _phoneNumber;
        private string _selectedCarrierItem;
        private List<Carriers> _listOfCarriers;

        /// <summary>
        /// resetAction and listOfCarriers default to null. Each value is stored under a key that
        /// matches the name of the field it fills.
        /// </summary>
        public static Intent NewIntent(Context context, bool isVerified, DeviceV2 device, string selectedCarrierItem, string phoneNumber, Action resetAction = null, List<Carriers> listOfCarriers = null)
        {
            var intent = new Intent(context, typeof(NumberVerificationStatusActivity));
            intent.PutExtra("_isVerified", isVerified);
            intent.PutExtra("_device", device);
            intent.PutExtra("_resetAction", resetAction);
            intent.PutExtra("_phoneNumber", phoneNumber);
            intent.PutExtra("_listOfCarriers", listOfCarriers);
            intent.PutExtra("_selectedCarrierItem", selectedCarrierItem);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // A missing extra gives false, so the screen falls back to the unverified state.
            _isVerified = Intent.GetBooleanExtra("_isVerified", false);
            _device = Intent.GetExtra<DeviceV2>("_device");
            _resetAction = Intent.GetExtra<Action>("_resetAction");
            _phoneNumber = Intent.GetExtra<string>("_phoneNumber");
            _listOfCarriers = Intent.GetExtra<List<Carriers>>("_listOfCarriers");
            _selectedCarrierItem = Intent.GetStringExtra("_selectedCarrierItem");
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<NumberVerificationStatusFragment>(Resource.Id.screenContainer);
            if (fragment == null)
            {
                // The optional values are passed by name, so they reach the fragment's optional
                // parameters even when they are null.
                fragment = NumberVerificationStatusFragment.NewInstance(_isVerified, _device, _selectedCarrierItem, _phoneNumber, resetAction:_resetAction, listOfCarriers:_listOfCarriers);
                AddFragment<NumberVerificationStatusViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        /// <summary>
        /// The base method is not called, so the system back button neither finishes this activity
        /// nor pops its fragment.
        /// </summary>
        public override void OnBackPressed()
        {
            //do nothing
        }
    }

}
