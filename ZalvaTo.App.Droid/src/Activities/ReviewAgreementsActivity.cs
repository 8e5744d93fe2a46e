/*
 * Hosts the agreement review screen. NewIntent stores a consent capture URL, a device and a
 * boolean flag. RetrieveExtras reads them back, and ConfigureFragments passes them to a new
 * ReviewAgreementsFragment, adding it only if the container is empty, then exposes its view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReviewAgreementsActivity : BaseActivity
    {
        private DeviceV2 _device;
        private string _consentCaptureUrl;
        /// <summary>
        /// Read with a default of false, so a caller that leaves it out gets the non-NDEL
        /// behaviour.
        /// </summary>
        private bool _isNDEL;

        public static Intent NewIntent(Context context, string consentCaptureUrl, DeviceV2 device, bool isNDEL)
        {
            var intent = new Intent(context, typeof(ReviewAgreementsActivity));
            intent.PutExtra("_isNDEL", isNDEL);
            intent.PutExtra("_consentCaptureUrl", consentCaptureUrl);
            intent.PutExtra("_device", device);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _isNDEL = Intent.GetBooleanExtra("_isNDEL", false);
            // Null when no URL was put into the intent; the value goes to the fragment unchanged.
            _consentCaptureUrl = Intent.GetStringExtra("_consentCaptureUrl");
            _device = Intent.GetExtra<DeviceV2>("_device");
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<ReviewAgreementsFragment>(Resource.Id.screenContainer);
            // A restored fragment keeps its own state, and the URL and device are passed only at
            // first creation.
            if (fragment == null)
            {
                fragment = ReviewAgreementsFragment.NewInstance(_consentCaptureUrl, _device, _isNDEL);
                AddFragment<ReviewAgreementsViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
