/*
 * Hosts the manual payment amount screen, tagged NavItemType.OtmpPaymentAmount through
 * PresentationIdentifier. NewIntent carries no extras. ConfigureFragments creates a
 * ManualPaymentAmountFragment only when none is found in the navigation host, then points
 * GetScreenViewModel at it.
 */
using Android.App;
using Android.Content;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Attributes;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.Content.PM;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    [PresentationIdentifier(NavItemType.OtmpPaymentAmount)]
    public class ManualPaymentAmountActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(ManualPaymentAmountActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ManualPaymentAmountFragment>(Resource.Id.navigationHostFragment);
            // When a fragment is already found, this method adds no second one and keeps using the
            // existing instance.
            if (fragment == null)
            {
                fragment = ManualPaymentAmountFragment.NewInstance();
                AddFragment<ManualPaymentAmountViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
