/*
 * Shows promotion details for one device. NewIntent puts the device into the intent under
 * "_device", and RetrieveExtras reads it back after the base extras. ConfigureFragments builds a
 * fragment from that device only when no restored fragment sits in the dynamic fragment slot.
 * GetScreenViewModel then reads the view model from whichever fragment is attached.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.App.Droid.Activities
{
    /// <summary>
    /// Promotion details for a single device.
    /// </summary>
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PromotionDetailsActivity : BaseActivity
    {
        #region Variables
        /// <summary>
        /// Set by RetrieveExtras and read only when a new fragment has to be created.
        /// </summary>
        private BaseDevice _device;
        #endregion

        #region Android Lifecycle
        public static Intent NewIntent(Context context, BaseDevice device)
        {
            var intent = new Intent(context, typeof(PromotionDetailsActivity));
            // Device goes through the intent under "_device".
            intent.PutExtra("_device", device);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            _device = this.Intent.GetExtra<BaseDevice>("_device");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            // Restored fragment is reused, keeping its original device.
            var fragment = this.FindFragment<PromotionDetailsFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                fragment = PromotionDetailsFragment.NewInstance(_device);
                // Adds the fragment to the same slot that FindFragment searches, so a later
                // recreation finds it there and does not add a second one.
                AddFragment<PromotionDetailsViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            // View model resolved from the captured fragment when asked.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
