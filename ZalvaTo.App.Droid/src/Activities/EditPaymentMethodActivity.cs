/*
 * Opens the edit screen for one payment method. NewIntent stores the PaymentMethodDTO as an extra,
 * and RetrieveExtras reads it back into _card. ConfigureFragments hands _card to a new
 * EditPaymentMethodFragment when none is found in the navigation host, then takes the screen view
 * model from that fragment.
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
    public class EditPaymentMethodActivity : BaseActivity
    {
        #region Private fields

        PaymentMethodDTO _card;

        #endregion

        #region Static methods

        public static Intent NewIntent(Context context, PaymentMethodDTO cardModel)
        {
            var intent = new Intent(context, typeof(EditPaymentMethodActivity));
            // The key is the field name "_card", which is the same key RetrieveExtras reads, so
            // renaming the field changes both sides together.
            intent.PutExtra(nameof(_card), cardModel);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            _card = Intent.GetExtra<PaymentMethodDTO>(nameof(_card));
        }

        protected override void ConfigureFragments()
        {
            var fragment = FindFragment<EditPaymentMethodFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Uses whatever _card holds at this point, so RetrieveExtras must have filled it
                // first. A fragment that was found is not given _card again.
                fragment = EditPaymentMethodFragment.NewInstance(_card);
                AddFragment<EditPaymentMethodViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
