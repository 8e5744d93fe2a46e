/*
 * Hosts the screen for managing payment methods and tags it with NavItemType.ManagePaymentMethods
 * through PresentationIdentifier. It takes no extras, because NewIntent names only the activity
 * class. ConfigureFragments adds a ManagePaymentMethodFragment to the navigation host only when
 * FindFragment returns null, then exposes its view model.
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
    [PresentationIdentifier(NavItemType.ManagePaymentMethods)]
    public class ManagePaymentMethodActivity : BaseActivity
    {
        #region Static methods

        public static Intent NewIntent(Context context)
            => new Intent(context, typeof(ManagePaymentMethodActivity));

        #endregion

        #region BaseActivity overrides

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ManagePaymentMethodFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                fragment = ManagePaymentMethodFragment.NewInstance();
                AddFragment<ManagePaymentMethodViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // Captures the local fragment, whether it was found or newly created, so each call
            // reads the ViewModel of that fragment at call time.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
