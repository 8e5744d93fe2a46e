/*
 * Opens a line's details in one of two fragments, chosen by device type: the watch line fragment
 * for smartwatches, the account line fragment otherwise. NewIntent writes the line id, device type
 * and forward-navigation flag as extras. RetrieveExtras reads them back. ConfigureFragments then
 * reuses or adds the fragment and exposes its view model for back-press tracking.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AccountLineActivity : BaseActivity
    {
        private string _lineId;

        private PhysicalDeviceType _deviceType;

        private bool _shouldNotNavigateForward;

        public static Intent NewIntent(Context context, string lineId, PhysicalDeviceType deviceType, bool shouldNotNavigateForward = false)
        {
            var intent = new Intent(context, typeof(AccountLineActivity));
            // The keys are the field names through nameof, and RetrieveExtras reads with the same
            // nameof keys, so renaming a field keeps both sides in step.
            intent.PutExtra(nameof(_lineId), lineId);
            intent.PutExtra(nameof(_deviceType), deviceType);
            intent.PutExtra(nameof(_shouldNotNavigateForward), shouldNotNavigateForward);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _lineId = Intent.GetExtra<string>(nameof(_lineId));
            _deviceType = Intent.GetExtra<PhysicalDeviceType>(nameof(_deviceType));
            // A missing flag reads as false, which is also NewIntent's default.
            _shouldNotNavigateForward = Intent.GetBooleanExtra(nameof(_shouldNotNavigateForward), false);
        }

        protected override void ConfigureFragments()
        {
            // Any device type other than Smartwatch, including the default value of a missing
            // extra, falls through to the account line fragment.
            if (_deviceType == PhysicalDeviceType.Smartwatch)
            {
                var watchFragment = FindFragment<WatchLineInfoFragment>(Resource.Id.activity_container);
                // After the activity is recreated, the fragment manager has already restored the
                // fragment in the container, so a new one is added only when none is there.
                if (watchFragment == null)
                {
                    watchFragment = WatchLineInfoFragment.NewInstance(_lineId, _shouldNotNavigateForward);
                    AddFragment<WatchLineInfoViewModel>(watchFragment);
                }
                // The lambda captures this local, so it returns the view model of whichever
                // fragment was found or added.
                GetScreenViewModel = () => watchFragment.ViewModel;
                return;
            }
            var fragment = FindFragment<AccountLineFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = AccountLineFragment.NewInstance(_lineId, _shouldNotNavigateForward);
                AddFragment<AccountLineViewModel>(fragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
