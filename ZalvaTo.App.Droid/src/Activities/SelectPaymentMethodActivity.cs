/*
 * Opens the payment method picker for a balance segment and an amount. NewIntent stores both as
 * extras, and RetrieveExtras restores them into _paymentAmount and _balanceSegment.
 * ConfigureFragments creates a SelectPaymentMethodFragment from them when none is found in the
 * navigation host, then exposes its view model.
 */
using Android.App;
using Android.Content;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.Content.PM;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SelectPaymentMethodActivity : BaseActivity
    {
        #region Private fields
        
        decimal _paymentAmount;
        BalanceSegment _balanceSegment;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, BalanceSegment balanceSegment, decimal paymentAmount)
        {
            var intent = new Intent(context, typeof(SelectPaymentMethodActivity));
            intent.PutExtra(nameof(_paymentAmount), paymentAmount);
            intent.PutExtra(nameof(_balanceSegment), balanceSegment);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            // Reads the same field-name keys, "_paymentAmount" and "_balanceSegment", that
            // NewIntent wrote.
            _paymentAmount = Intent.GetExtra<decimal>(nameof(_paymentAmount));
            _balanceSegment = Intent.GetExtra<BalanceSegment>(nameof(_balanceSegment));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<SelectPaymentMethodFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Passes the segment before the amount, in the same order as NewIntent's
                // parameters. A fragment that was found is reused without these values.
                fragment = SelectPaymentMethodFragment.NewInstance(_balanceSegment, _paymentAmount);
                AddFragment<SelectPaymentMethodViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
