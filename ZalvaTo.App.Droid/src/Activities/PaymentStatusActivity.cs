/*
 * Shows the outcome of a one-time payment, built either from a OneTimePaymentResponse or from a
 * flag saying the payment was submitted on save. Each NewIntent overload stores only its own
 * extra. RetrieveExtras uses the flag to decide whether to read the response, and
 * ConfigureFragments picks the matching fragment factory. Pressing back also starts the dashboard.
 */
using Android.App;
using Android.Content;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait, Label = "")]
    public class PaymentStatusActivity : BaseActivity
    {
        private OneTimePaymentResponse _paymentResponse;
        private bool _paymentSubmittedOnSave;

        public static Intent NewIntent(Context context, OneTimePaymentResponse paymentResponse)
        {
            var intent = new Intent(context, typeof(PaymentStatusActivity));
            intent.PutExtra(nameof(_paymentResponse), paymentResponse);
            return intent;
        }

        public static Intent NewIntent(Context context, bool paymentSubmittedOnSave)
        {
            var intent = new Intent(context, typeof(PaymentStatusActivity));
            intent.PutExtra(nameof(_paymentSubmittedOnSave), paymentSubmittedOnSave);
            return intent;
        }

        protected override void RetrieveExtras()
        {
            base.RetrieveExtras();
            // The flag is read first because it decides the path. NewIntent(ctx, true) gives true,
            // and the response is never read. The response overload sets no flag, so the flag
            // reads as false and the response is loaded.
            _paymentSubmittedOnSave = Intent.GetBooleanExtra(nameof(_paymentSubmittedOnSave), false);
            if (!_paymentSubmittedOnSave)
            {
                _paymentResponse = Intent.GetExtra<OneTimePaymentResponse>(nameof(_paymentResponse));
            }
        }

        protected override void ConfigureFragments()
        {
            base.ConfigureFragments();

            var fragment = FindFragment<PaymentStatusFragment>(Resource.Id.activity_container);
            if (fragment == null)
            {
                // The same flag that guarded the response read chooses which NewInstance overload
                // builds the fragment.
                fragment = _paymentSubmittedOnSave ? PaymentStatusFragment.NewInstance(_paymentSubmittedOnSave) : PaymentStatusFragment.NewInstance(_paymentResponse);
                AddFragment<PaymentStatusViewModel>(fragment);
            }
            GetScreenViewModel = () => { return fragment.ViewModel; };
        }

        /// <summary>
        /// After the default back handling runs, an activity built from
        /// DashboardActivity.ReturnIntent is started.
        /// </summary>
        public override void OnBackPressed()
        {
            base.OnBackPressed();
            StartActivity(DashboardActivity.ReturnIntent(this));
        }
    }
}
