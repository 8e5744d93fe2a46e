/*
 * Shows the details of a protection plan for a given insurance plan id and device OS type. Both
 * values are put into the intent under their field names and read back in RetrieveExtras. They are
 * forwarded to the fragment when ConfigureFragments has to create one.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class ProtectionPlanDetailsActivity : BaseActivity
    {

        private string _insurancePlanId;

        private DeviceOSType _deviceOS;

        public static Intent NewIntent(Context context, string insurancePlanId, DeviceOSType deviceOS)
        {
            var intent = new Intent(context, typeof(ProtectionPlanDetailsActivity));
            intent.PutExtra(nameof(_insurancePlanId), insurancePlanId);
            intent.PutExtra(nameof(_deviceOS), deviceOS);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            _insurancePlanId = Intent.GetStringExtra(nameof(_insurancePlanId));
            // The id uses the platform string getter, while the OS type goes through the generic
            // GetExtra helper. Both must use the same keys as NewIntent.
            _deviceOS = Intent.GetExtra<DeviceOSType>(nameof(_deviceOS));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ProtectionPlanDetailsFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // The values are applied only when no fragment already exists in the container.
                fragment = ProtectionPlanDetailsFragment.NewInstance(_insurancePlanId, _deviceOS);
                AddFragment<ProtectionPlanDetailsViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
