/*
 * Shows the charges for one monthly charge on one line. NewIntent puts the line information and
 * the monthly charge into the intent as extras. RetrieveExtras reads them back with the typed
 * GetExtra helper, and ConfigureFragments passes both to a new ChargesListFragment whose view
 * model becomes the screen's view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "",  ScreenOrientation = ScreenOrientation.Portrait)]
    public class ChargesListActivity : BaseActivity
    {
        private RecordLogLineInformation _lineInformation;
        private MonthlyCharge _monthlyCharge;
        
        public static Intent NewIntent(Context context, RecordLogLineInformation lineInformation, MonthlyCharge monthlyCharge)
        {
            var intent = new Intent(context, typeof(ChargesListActivity));

            // The keys "_lineInformation" and "_monthlyCharge" must stay identical to the ones
            // used in RetrieveExtras.
            intent.PutExtra("_lineInformation", lineInformation);
            intent.PutExtra("_monthlyCharge", monthlyCharge);

            return intent;
        }
        
        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            // Each value is read back as the same type it was stored as; a mismatch between the
            // two sides would leave the field unset.
            _lineInformation = Intent.GetExtra<RecordLogLineInformation>("_lineInformation");
            _monthlyCharge = Intent.GetExtra<MonthlyCharge>("_monthlyCharge");
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ChargesListFragment>(Resource.Id.Activity_FrameLayout);
			
            // Only a new fragment receives these two objects; an existing fragment found in the
            // container is kept as it is.
            if (fragment == null)
            {
                fragment = ChargesListFragment.NewInstance(_lineInformation, _monthlyCharge);
                AddFragment<ChargesListViewModel>(fragment, Resource.Id.Activity_FrameLayout);
            }

            // The view model is looked up on each call through the captured fragment.
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
