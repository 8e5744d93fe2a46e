/*
 * Shows billing details for a payment method, built from a BillingAddressDTO passed in the
 * launching intent. NewIntent stores the DTO under the field's name, and RetrieveExtras restores
 * it after the base extras are read. ConfigureFragments passes it to a new fragment when the
 * container holds none.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class PaymentMethodBillingDetailsActivity : BaseActivity
    {
        private BillingAddressDTO _billingAddressDTO;

        public static Intent NewIntent(Context context, BillingAddressDTO billingAddressDTO)
        {
            var intent = new Intent(context, typeof(PaymentMethodBillingDetailsActivity));
            intent.PutExtra(nameof(_billingAddressDTO), billingAddressDTO);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _billingAddressDTO = Intent.GetExtra<BillingAddressDTO>(nameof(_billingAddressDTO));
        }

        protected override void ConfigureFragments()
        {
            // Base fragment configuration runs before this screen's fragment is looked up or
            // added.
            base.ConfigureFragments();

            var fragment = FindFragment<PaymentMethodBillingDetailsFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // The DTO read in RetrieveExtras is used only here, when the fragment is first
                // created.
                fragment = PaymentMethodBillingDetailsFragment.NewInstance(_billingAddressDTO);
                AddFragment<PaymentMethodBillingDetailsViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }

    }
}
