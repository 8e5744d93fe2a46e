/*
 * Starts an additional payment for one device, which is passed as a BaseDevice extra under
 * "_device". RetrieveExtras reads it back. ConfigureFragments creates a
 * MakeAdditionalPaymentFragment for it unless a fragment already occupies dynamic_fragment, then
 * exposes that fragment's view model through GetScreenViewModel.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using V = ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.App.Droid.Extensions;
using S = ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Presenter;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Services;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MakeAdditionalPaymentActivity : BaseActivity
    {
        #region Variables
        private BaseDevice _device;
        #endregion

        #region Activity Methods
        public static Intent NewIntent(Context context, BaseDevice device)
        {
            var intent = new Intent(context, typeof(MakeAdditionalPaymentActivity));
            // This key must match the one read in RetrieveExtras.
            intent.PutExtra("_device", device);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            // The device read here is used only when ConfigureFragments has to create a new
            // fragment.
            _device = this.Intent.GetExtra<BaseDevice>("_device");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<MakeAdditionalPaymentFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // A fragment restored after recreation is kept as it is, so _device reaches only a
                // newly created one.
                fragment = MakeAdditionalPaymentFragment.NewInstance(_device);

                AddFragment<MakeAdditionalPaymentViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion


    }
}
