/*
 * Shows the details of one payment method, plus a flag saying whether the screen is used to select
 * a method. Both values travel as intent extras keyed by their field names and are read back in
 * RetrieveExtras. They reach the fragment only when ConfigureFragments has to create it. The view
 * model comes from the PCI.Core screens namespace.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.PCI.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{

    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class PaymentMethodDetailsActivity : BaseActivity
    {
        private PaymentMethodDTO _paymentMethodDTO;
        private bool _selectPaymentMethod;

        public static Intent NewIntent(Context context, PaymentMethodDTO paymentMethodDTO, bool selectPaymentMethod)
        {
            var intent = new Intent(context, typeof(PaymentMethodDetailsActivity));
            intent.PutExtra(nameof(_paymentMethodDTO), paymentMethodDTO);
            intent.PutExtra(nameof(_selectPaymentMethod), selectPaymentMethod);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            _paymentMethodDTO = Intent.GetExtra<PaymentMethodDTO>(nameof(_paymentMethodDTO));
            // If the flag extra is absent, the screen is treated as not selecting, because the
            // default passed here is false.
            _selectPaymentMethod = Intent.GetBooleanExtra(nameof(_selectPaymentMethod), false);
        }

        protected override void ConfigureFragments()
        {
            // Base configuration runs before the fragment lookup.
            base.ConfigureFragments();

            var fragment = FindFragment<PaymentMethodDetailsFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                fragment = PaymentMethodDetailsFragment.NewInstance(_paymentMethodDTO, _selectPaymentMethod);
                AddFragment<PaymentMethodDetailsViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }
    }
}
