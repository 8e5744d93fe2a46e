/*
 * Shows special offers from a MarketingSpecialOffers object handed over in the launching intent.
 * NewIntent stores it under the field's name, and RetrieveExtras restores it after the base
 * extras. ConfigureFragments runs the base setup before reusing or creating the fragment that
 * receives the offers.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.ViewModels.Views;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class SpecialOffersActivity : BaseActivity
    {
        private MarketingSpecialOffers _marketingSpecialOffers;

        public static Intent NewIntent(Context context, MarketingSpecialOffers marketingSpecialOffers)
        {
            var intent = new Intent(context, typeof(SpecialOffersActivity));
            intent.PutExtra(nameof(_marketingSpecialOffers), marketingSpecialOffers);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _marketingSpecialOffers = Intent.GetExtra<MarketingSpecialOffers>(nameof(_marketingSpecialOffers));
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();
            var fragment = FindFragment<SpecialOffersFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // The offers are applied only when the fragment is new; a fragment found in the
                // container is not rebuilt with them.
                fragment = SpecialOffersFragment.NewInstance(_marketingSpecialOffers);
                AddFragment<SpecialOffersViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
