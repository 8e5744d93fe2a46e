/*
 * Shows the list of additional charges passed in the intent in a single fragment, reusing a
 * fragment already in the container after recreation.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AllInTaxesAndFeesActivity : BaseActivity
    {
        private List<AdditionalCharge> _additionalCharges;

        public static Intent NewIntent(Context context, List<AdditionalCharge> additionalCharges)
        {
            var intent = new Intent(context, typeof(AllInTaxesAndFeesActivity));
            // The charge list travels as an intent extra keyed by the field name and is read back
            // with the same key in RetrieveExtras.
            intent.PutExtra(nameof(_additionalCharges), additionalCharges);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _additionalCharges = Intent.GetExtra<List<AdditionalCharge>>(nameof(_additionalCharges));
        }

        protected override void ConfigureFragments()
        {
            // Only adds a new fragment when none is in the container, so recreation does not stack
            // a second copy.
            var fragment = FindFragment<AllInTaxesAndFeesFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = AllInTaxesAndFeesFragment.NewInstance(_additionalCharges);
                AddFragment<AllInTaxesAndFeesViewModel>(fragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
