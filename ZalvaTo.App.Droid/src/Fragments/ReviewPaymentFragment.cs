/*
 * Shows a screen for reviewing and confirming a payment. NewInstance stores the payment method,
 * amount, device id, line id and device type in the fragment's argument Bundle. RetrieveArguments
 * reads them back into fields, and CreateViewModel hands those fields to the view model, so they
 * carry the passed values only after RetrieveArguments has run. Bindings push the view model's
 * texts into the views and connect the button to the confirm command. When the view model invokes
 * its callback, the fragment opens a line screen chosen by device type.
 */
using System.Linq.Expressions;
using System.Reactive;
using Android.Content;
using Android.OS;
using Android.Widget;
using Java.Lang;
using ReactiveUI;
using ZalvaTo.App.Droid.Activities;
using ZalvaTo.App.Droid.Components.Buttons;
using ZalvaTo.App.Droid.Extensions;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.ViewModels.Screens;
using App = Android.App.Application;

namespace ZalvaTo.App.Droid.Fragments
{
    public class ReviewPaymentFragment : BaseFragment<ReviewPaymentViewModel>
    {
        #region Member Variables
        private PaymentMethodDTO _autoPaymentMethod;
        private decimal _paymentAmount;
        private string _deviceId;
        private string _lineId;
        private PhysicalDeviceType _deviceType;
        #endregion

        #region Member Views
        private Title2TextView _reviewPaymentTextView;
        private BodyTextView _cardChargedTextView;
        private SMAPrimaryButton _confirmPaymentButton;
        #endregion

        public static ReviewPaymentFragment NewInstance(PaymentMethodDTO autoPayMethod, decimal paymentAmount, string deviceId, string lineId, PhysicalDeviceType deviceType)
        {
            var bundle = new Bundle();
            // Each argument is keyed by its field's name through nameof, so these keys and the
            // ones in RetrieveArguments always match, even after a field is renamed.
            bundle.PutArg(nameof(_autoPaymentMethod), autoPayMethod);
            bundle.PutArg(nameof(_paymentAmount), paymentAmount);
            bundle.PutArg(nameof(_deviceId), deviceId);
            bundle.PutArg(nameof(_lineId), lineId);
            bundle.PutArg(nameof(_deviceType), deviceType);

            return new ReviewPaymentFragment { Arguments = bundle };
        }

        #region BaseFragment Overrides
        protected override ReviewPaymentViewModel CreateViewModel() => ReviewPaymentViewModel.NewInstance(_autoPaymentMethod, _paymentAmount, _deviceId, _lineId, _deviceType);

        protected override void RetrieveArguments()
        {
            base.RetrieveArguments();

            // Each value is read back under the same key NewInstance used to store it.
            _autoPaymentMethod = Arguments.GetArg<PaymentMethodDTO>(nameof(_autoPaymentMethod));
            _paymentAmount = Arguments.GetArg<decimal>(nameof(_paymentAmount));
            _deviceId = Arguments.GetArg<string>(nameof(_deviceId));
            _lineId = Arguments.GetArg<string>(nameof(_lineId));
            _deviceType = Arguments.GetArg<PhysicalDeviceType>(nameof(_deviceType));
        }

        protected override int FragmentLayout => Resource.Layout.fragment_review_payment;

        protected override bool DisplaysUpArrow => true;
        #endregion

        protected override void FindViews(Android.Views.View view)
        {
            base.FindViews(view);
            view.FindView(ref _reviewPaymentTextView, Resource.Id.review_payment_text_view);
            view.FindView(ref _cardChargedTextView, Resource.Id.card_charged_text_view);
            view.FindView(ref _confirmPaymentButton, Resource.Id.confirm_payment_button);
        }

        protected override void SetupBindings()
        {
            base.SetupBindings();

            this.OneWayBind(ViewModel, vm => vm.ReviewPaymentText, v => v._reviewPaymentTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.CardChargedText, v => v._cardChargedTextView.Text);
            this.OneWayBind(ViewModel, vm => vm.ConfirmButtonText, v => v._confirmPaymentButton.Text);
            this.BindCommand(ViewModel, vm => vm.ConfirmPaymentCommand, v => v._confirmPaymentButton);
        }

        protected override void SetupActions()
        {
            base.SetupActions();
            
            // The view model calls this delegate with a line id and a device type. Assigning it
            // replaces any delegate that was set before.
            ViewModel.OnReviewPaymentConfirmed = OnPaymentSuccessfullyPostedAction;
        }

        private void OnPaymentSuccessfullyPostedAction(string lineId, PhysicalDeviceType deviceType)
        {
            // Smartwatch lines open the watch screen, and every other device type opens the
            // account line screen, which also receives the device type. Both screens get false as
            // their last argument.
            var isWatch = deviceType == PhysicalDeviceType.Smartwatch;
            var intent = isWatch ? WatchLineInfoActivity.NewIntent(Context, lineId, false) : AccountLineActivity.NewIntent(Context, lineId, deviceType, false);

            // ClearTop means that if the target activity is already in the back stack, the
            // activities above it are finished so it comes back to the top.
            intent.SetFlags(ActivityFlags.ClearTop);

            StartActivity(intent);
        }
    }
}
