/*
 * Shows a plan upgrade statement for one HistoricBillStatementOverview passed through the
 * launching intent. NewIntent stores the overview under its field name and RetrieveExtras reads it
 * back. ConfigureFragments gives it to a fresh fragment only when activity_container has none.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class PlanUpgradeStatementActivity : BaseActivity
    {
        private HistoricBillStatementOverview _historicBillStatementOverview;

        public static Intent NewIntent(Context context, HistoricBillStatementOverview historicBillStatementOverview)
        {
            var intent = new Intent(context, typeof(PlanUpgradeStatementActivity));
            intent.PutExtra(nameof(_historicBillStatementOverview), historicBillStatementOverview);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            // Only the overview extra is read; base.RetrieveExtras is not invoked from this
            // override.
            _historicBillStatementOverview = Intent.GetExtra<HistoricBillStatementOverview>(nameof(_historicBillStatementOverview));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<PlanUpgradeStatementFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = PlanUpgradeStatementFragment.NewInstance(_historicBillStatementOverview);
                AddFragment<PlanUpgradeStatementViewModel>(fragment);
            }
            // The closure keeps the found or created fragment, so later calls return that
            // fragment's current view model.
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
