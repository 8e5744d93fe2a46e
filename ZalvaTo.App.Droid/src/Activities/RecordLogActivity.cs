/*
 * Opens the record log screen for one line. NewIntent stores the line information, activity type
 * and plan type as extras, and RetrieveExtras reads them back into three fields.
 * ConfigureFragments passes those fields to a new RecordLogFragment when none is found in the
 * navigation host. Action bar elevation is turned off for this screen.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Fragment.App;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class RecordLogActivity : BaseActivity
    {
        #region Private fields

        RecordLogLineInformation _lineInformation;
        RecordLogActivityType _activityType;
        RecordLogPlanType _planType;

        #endregion

        #region Properties

        /// <summary>
        /// Overrides the base flag to false, so this screen does not use the elevated action bar.
        /// </summary>
        protected override bool DisplaySupportActionBarElevation => false;

        #endregion

        #region Public methods

        /// <summary>
        /// Plan type defaults to All, so callers that only need the line and activity type still
        /// get a value stored under that key.
        /// </summary>
        public static Intent NewIntent(Context context,
            RecordLogLineInformation lineInformation,
            RecordLogActivityType activityType,
            RecordLogPlanType planType = RecordLogPlanType.All)
        {
            var intent = new Intent(context, typeof(RecordLogActivity));
            // Each extra is keyed by its field's name, for example "_planType", which is the key
            // RetrieveExtras reads. The two methods must stay in step.
            intent.PutExtra(nameof(_lineInformation), lineInformation);
            intent.PutExtra(nameof(_activityType), activityType);
            intent.PutExtra(nameof(_planType), planType);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            // Base extras are read first, then this class's three fields.
            base.RetrieveExtras();

            _lineInformation = Intent.GetExtra<RecordLogLineInformation>(nameof(_lineInformation));
            _activityType = Intent.GetExtra<RecordLogActivityType>(nameof(_activityType));
            _planType = Intent.GetExtra<RecordLogPlanType>(nameof(_planType));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<RecordLogFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Arguments go in the order line, activity type, plan type. A fragment that was
                // found keeps the values it was created with and is not rebuilt from these fields.
                fragment = RecordLogFragment.NewInstance(_lineInformation, _activityType, _planType);
                AddFragment<RecordLogViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // Evaluated on every call, so it reports the fragment's current view model.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
