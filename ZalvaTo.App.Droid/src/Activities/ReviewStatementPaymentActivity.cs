/*
 * Opens the statement payment review screen for one balance segment, payment method and amount.
 * NewIntent stores the three values as extras keyed by field name, and RetrieveExtras reads them
 * back after the base extras. ConfigureFragments gives them to a new
 * ReviewStatementPaymentFragment only when FindFragment returns null.
 */
using Android.App;
using Android.Content;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using Android.Content.PM;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReviewStatementPaymentActivity : BaseActivity
    {
        #region Private fields

        PaymentMethodDTO _currentPaymentMethod;
        decimal _paymentAmount;
        BalanceSegment _balanceSegment;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context,
            BalanceSegment balanceSegment,
            PaymentMethodDTO currentPaymentMethod,
            decimal paymentAmount)
        {
            var intent = new Intent(context, typeof(ReviewStatementPaymentActivity));
            // Extras are written in a different order than the parameters. This does not matter,
            // because each value is looked up by its own key.
            intent.PutExtra(nameof(_currentPaymentMethod), currentPaymentMethod);
            intent.PutExtra(nameof(_paymentAmount), paymentAmount);
            intent.PutExtra(nameof(_balanceSegment), balanceSegment);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();

            _currentPaymentMethod = Intent.GetExtra<PaymentMethodDTO>(nameof(_currentPaymentMethod));
            _paymentAmount = Intent.GetExtra<decimal>(nameof(_paymentAmount));
            _balanceSegment = Intent.GetExtra<BalanceSegment>(nameof(_balanceSegment));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<ReviewStatementPaymentFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // The fragment takes the segment first, as NewIntent does, then the payment method
                // and the amount.
                fragment = ReviewStatementPaymentFragment.NewInstance(_balanceSegment, _currentPaymentMethod, _paymentAmount);
                AddFragment<ReviewStatementPaymentViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            // Read lazily, so it returns whatever view model the fragment holds when called.
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
