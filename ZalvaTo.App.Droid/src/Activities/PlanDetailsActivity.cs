/*
 * Shows details for one plan, identified by a PlanType and a plan name passed in the intent.
 * NewIntent writes both values under fixed keys, and RetrieveExtras reads them back: the type
 * through the generic GetExtra and the name as a string. ConfigureFragments builds a
 * PlanDetailsFragment from the pair unless one already exists in dynamic_fragment, and
 * GetScreenViewModel returns that fragment's view model.
 */
using Android.Content;
using AndroidX.Fragment.App;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using static ZalvaTo.App.Droid.Injection.Presenter;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(
        Label = "",
        ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class PlanDetailsActivity : BaseActivity
    {
        #region Variables
        private PlanType _planType;
        private string _planName;
        #endregion

        #region Android Lifecycle
        public static Intent NewIntent(Context context, PlanType planType, string planName)
        {
            var intent = new Intent(context, typeof(PlanDetailsActivity));

            // These keys must match the ones read in RetrieveExtras.
            intent.PutExtra("_planType", planType);
            intent.PutExtra("_planName", planName);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            _planType = this.Intent.GetExtra<PlanType>("_planType");
            // GetStringExtra gives null when the name is missing.
            _planName = this.Intent.GetStringExtra("_planName");
        }
        #endregion

        #region IBasePresenterView Implementation
        protected override void ConfigureFragments()
        {
            var fragment = this.FindFragment<PlanDetailsFragment>(Resource.Id.dynamic_fragment);

            if (fragment == null)
            {
                // The type and name reach only a newly created fragment; one restored after
                // recreation is reused as it is.
                fragment = PlanDetailsFragment.NewInstance(_planType, _planName);

                AddFragment<PlanDetailsViewModel>(fragment, Resource.Id.dynamic_fragment);
            }

            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
        #endregion
    }
}
