/*
 * Opens the payment review screen. NewIntent packs the payment method, amount, device id, line id
 * and device type into extras, and RetrieveExtras restores them into five fields.
 * ConfigureFragments builds a ReviewPaymentFragment from those fields when none is found in the
 * navigation host. Base ConfigureFragments runs before that lookup, and the screen view model is
 * then read from the fragment.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.App.Droid.Fragments;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Screens;

namespace ZalvaTo.App.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ReviewPaymentActivity : BaseActivity
    {
        #region Private fields

        PaymentMethodDTO _autoPaymentMethod;
        decimal _paymentAmount;
        /// <summary>
        /// The field is named _deviceID, so the extra key is "_deviceID" while the NewIntent
        /// parameter is deviceId; the key follows the field, not the parameter.
        /// </summary>
        string _deviceID;
        string _lineId;
        PhysicalDeviceType _deviceType;

        #endregion

        #region Public methods

        public static Intent NewIntent(Context context,
            PaymentMethodDTO autoPaymentMethod,
            decimal paymentAmount,
            string deviceId,
            string lineId,
            PhysicalDeviceType deviceType)
        {
            var intent = new Intent(context, typeof(ReviewPaymentActivity));
            intent.PutExtra(nameof(_autoPaymentMethod), autoPaymentMethod);
            // The amount travels as a decimal extra and is read back with GetExtra<decimal> under
            // the same "_paymentAmount" key.
            intent.PutExtra(nameof(_paymentAmount), paymentAmount);
            intent.PutExtra(nameof(_deviceID), deviceId);
            intent.PutExtra(nameof(_lineId), lineId);
            intent.PutExtra(nameof(_deviceType), deviceType);

            return intent;
        }

        #endregion

        #region BaseActivity overrides

        protected override void RetrieveExtras()
        {
            // Base extras are read before this screen's five fields.
            base.RetrieveExtras();

            _autoPaymentMethod = Intent.GetExtra<PaymentMethodDTO>(nameof(_autoPaymentMethod));
            _paymentAmount = Intent.GetExtra<decimal>(nameof(_paymentAmount));
            _deviceID = Intent.GetExtra<string>(nameof(_deviceID));
            _lineId = Intent.GetExtra<string>(nameof(_lineId));
            _deviceType = Intent.GetExtra<PhysicalDeviceType>(nameof(_deviceType));
        }

        protected override void ConfigureFragments()
        {
            // Base setup runs before this screen's fragment is looked up or added.
            base.ConfigureFragments();
            
            var fragment = FindFragment<ReviewPaymentFragment>(Resource.Id.navigationHostFragment);
            if (fragment == null)
            {
                // Arguments follow NewIntent's order: method, amount, device id, line id, device
                // type. A fragment that was found is reused without them.
                fragment = ReviewPaymentFragment.NewInstance(_autoPaymentMethod,
                    _paymentAmount,
                    _deviceID,
                    _lineId,
                    _deviceType);
                AddFragment<ReviewPaymentViewModel>(fragment, Resource.Id.navigationHostFragment);
            }
            GetScreenViewModel = () => fragment.ViewModel;
        }

        #endregion
    }
}
