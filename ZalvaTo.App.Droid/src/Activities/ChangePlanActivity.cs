/*
 * Hosts the change-plan screen in an activity. NewIntent stores a line id and the next cycle start
 * date as intent extras, and RetrieveExtras reads them back under the same keys.
 * ConfigureFragments then builds a ChangePlanFragment from those values, but only when the
 * container does not already hold one. The screen view model is then taken from whichever fragment
 * ends up in the container.
 */
using Android.Content;
using Android.Graphics;
using ZalvaTo.App.Droid.Extensions;

using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using ZalvaTo.App.Droid.Fragments;
using System;

namespace ZalvaTo.App.Droid.Activities
{
    [Android.App.ActivityAttribute(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class ChangePlanActivity : BaseActivity
    {
        private string _lineId;
        private DateTime _nextCycleStartDate;

        public static Intent NewIntent(Context context, string lineId, DateTime nextCycleStartDate)
        {
            var intent = new Intent(context, typeof(ChangePlanActivity));
            // Extras are keyed by nameof the private fields, so NewIntent and RetrieveExtras agree
            // on keys only while both use these same field names.
            intent.PutExtra(nameof(_lineId), lineId);
            intent.PutExtra(nameof(_nextCycleStartDate), nextCycleStartDate);

            return intent;
        }
        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            _lineId = Intent.GetExtra<string>(nameof(_lineId));
           _nextCycleStartDate = Intent.GetExtra<DateTime>(nameof(_nextCycleStartDate));
        }

        protected override void ConfigureFragments()
        {
            // A fragment already in the container, such as one restored with the activity, is
            // reused rather than covered by a second instance.
            var fragment = FindFragment<ChangePlanFragment>(Resource.Id.fragment_container);
            if (fragment == null)
            {
                fragment = ChangePlanFragment.NewInstance (_lineId, _nextCycleStartDate);
                AddFragment<ChangePlanViewModel>(fragment, Resource.Id.fragment_container);
            }
            // The lambda captures the fragment and reads its ViewModel at each call, not once
            // here.
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
