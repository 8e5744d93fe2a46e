/*
 * Hosts the activation dashboard screen. NewIntent stores a manual-delivery flag and an optional
 * order number as extras, RetrieveExtras reads them back, and ConfigureFragments passes them to a
 * new ActivationDashboardFragment when the container holds none. ReturnIntent is the other way in:
 * it brings an existing dashboard back to the top instead of starting a fresh one.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ActivationDashboardActivity : BaseActivity
    {
        private bool _hasManualDeliveryConfirmed;
        private string _orderNumber;

        public static Intent NewIntent(Context context, bool hasManualDeliveryConfirmed = false, string orderNumber = null)
        {
            var intent = new Intent(context, typeof(ActivationDashboardActivity));
            intent.PutExtra("_hasManualDeliveryConfirmed", hasManualDeliveryConfirmed);
            intent.PutExtra("_orderNumber", orderNumber);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // A missing extra reads as false, and GetStringExtra returns null when no order number
            // was stored.
            _hasManualDeliveryConfirmed = Intent.GetBooleanExtra("_hasManualDeliveryConfirmed", false);
            _orderNumber = Intent.GetStringExtra("_orderNumber");
        }

        public static Intent ReturnIntent(Context context)
        {
            var intent = new Intent(context, typeof(ActivationDashboardActivity));
            // ClearTop finishes every activity above an existing dashboard in the task, and
            // SingleTop hands this intent to that instance instead of creating a new one. No
            // extras are added, so the dashboard's manual-delivery flag and order number are not
            // resent.
            intent.SetFlags(ActivityFlags.ClearTop | ActivityFlags.SingleTop);
            return intent;
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ActivationDashboardFragment>(Resource.Id.screenContainer);
            // Only a missing fragment is built from the retrieved flag and order number; a
            // restored fragment is kept as it is.
            if (fragment == null)
            {
                fragment = ActivationDashboardFragment.NewInstance(_hasManualDeliveryConfirmed, _orderNumber);
                AddFragment<ActivationDashboardViewModel>(fragment, Resource.Id.screenContainer);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
