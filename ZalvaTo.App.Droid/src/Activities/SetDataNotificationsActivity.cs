/*
 * Hosts the data notifications settings screen in an activity. NewIntent packs a usage summary and
 * account settings into the intent, using the private field names as keys. RetrieveExtras restores
 * both objects under those keys before ConfigureFragments runs. ConfigureFragments passes them on
 * to a new SetDataNotificationsFragment only when none is already in the container. The activity
 * then exposes the fragment's view model as its screen view model.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;

using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [System.Obsolete("Deprecated, remove after V2 settings go live")]
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SetDataNotificationsActivity : BaseActivity
    {
        private AccountSettings _accountSettings;
        private UsageSummary _usageSummary;

        public static Intent NewIntent(Context context, UsageSummary usageSummary, AccountSettings accountSettings)
        {
            var intent = new Intent(context, typeof(SetDataNotificationsActivity));
            // Both objects go through the same PutExtra extension that GetExtra reads in
            // RetrieveExtras, and the key is the field name.
            intent.PutExtra(nameof(_usageSummary), usageSummary);
            intent.PutExtra(nameof(_accountSettings), accountSettings);

            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            _usageSummary = Intent.GetExtra<UsageSummary>(nameof(_usageSummary));
            _accountSettings = Intent.GetExtra<AccountSettings>(nameof(_accountSettings));
        }

        protected override void ConfigureFragments()
        {
            // Reusing a found fragment keeps its existing state instead of stacking a fresh one on
            // top of it in the same container.
            var fragment = FindFragment<SetDataNotificationsFragment>(Resource.Id.fragment_container);
            if (fragment == null)
            {
                fragment = SetDataNotificationsFragment.NewInstance(_usageSummary, _accountSettings);
                AddFragment<SetDataNotificationsViewModel>(fragment, Resource.Id.fragment_container);
            }
            // The view model is read when the delegate is called, so it reflects the fragment's
            // current ViewModel.
            GetScreenViewModel = () => fragment.ViewModel;
        }
    }
}
