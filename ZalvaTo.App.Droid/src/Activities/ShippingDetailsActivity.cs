/*
 * Shows shipping details for one order number supplied by the launching intent, without the
 * support action bar. The number is stored and read back under the field name, then passed to the
 * fragment when ConfigureFragments creates it.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class ShippingDetailsActivity : BaseActivity
    {
        private string _orderNumber;

        public static Intent NewIntent(Context context, string orderNumber)
        {
            var intent = new Intent(context, typeof(ShippingDetailsActivity));
            // The explicit string type argument selects the generic PutExtra helper, which
            // GetExtra<string> in RetrieveExtras reads back.
            intent.PutExtra<string>(nameof(_orderNumber), orderNumber);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _orderNumber = Intent.GetExtra<string>(nameof(_orderNumber));
        }

        protected override bool DisplaySupportActionBar => false;

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ShippingDetailsFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // The order number reaches the fragment only on first creation.
                fragment = ShippingDetailsFragment.NewInstance(_orderNumber);
                AddFragment<ShippingDetailsViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
