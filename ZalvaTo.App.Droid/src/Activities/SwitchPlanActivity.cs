/*
 * Hosts the switch plan screen for a line, given the line id and a selected PlanType. NewIntent
 * stores both under field-name keys, and RetrieveExtras reads them back after the base extras.
 * ConfigureFragments hands them to a new fragment when the container has none.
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
    public class SwitchPlanActivity : BaseActivity
    {

        private string _lineId;

        private PlanType _selectedPlanType;

        public static Intent NewIntent(Context context, string lineId, PlanType selectedPlanType)
        {
            var intent = new Intent(context, typeof(SwitchPlanActivity));
            intent.PutExtra(nameof(_lineId), lineId);
            intent.PutExtra(nameof(_selectedPlanType), selectedPlanType);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _lineId = Intent.GetExtra<string>(nameof(_lineId));
            // The enum is read through the generic GetExtra helper under the same key NewIntent
            // used.
            _selectedPlanType = Intent.GetExtra<PlanType>(nameof(_selectedPlanType));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SwitchPlanFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // These values are used only when the fragment is first created.
                fragment = SwitchPlanFragment.NewInstance(_lineId, _selectedPlanType);
                AddFragment<SwitchPlanViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
