/*
 * Shows a confirmation screen for a one-time additional payment and submits it. NewInstance stores
 * the payment method, amount, device and line ids and device type, and builds the card charge
 * text; the constructor sets only texts and the command. Confirming calls the billing service,
 * triggers a cache refresh and shows a processing alert whose dismissal hands the line id and
 * device type to OnReviewPaymentConfirmed. A failure shows a generic error alert instead.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Services.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ReviewPaymentViewModel : ScreenViewModel
    {
        private readonly String TAG = typeof(ReviewPaymentViewModel).Name;
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();
        private string _amountString;
        /// <summary>
        /// _deviceId is sent to the billing service; _lineId is only handed back through
        /// OnReviewPaymentConfirmed.
        /// </summary>
        private string _deviceId;
        private string _lineId;
        private decimal _paymentAmount;
        private PaymentMethodDTO _autoPaymentMethod;
        private PhysicalDeviceType _deviceType;

        public ReviewPaymentViewModel()
        {
            ScreenTitle = LocalizedStrings.NavTitle_ReviewPayment;
            // Created with Create<Task>, so the command's output is the Task returned by
            // OnConfirmPayment; the command completes as soon as that Task is returned, not when
            // the payment finishes.
            ConfirmPaymentCommand = ReactiveUI.ReactiveCommand.Create<Task>(OnConfirmPayment);
            ConfirmButtonText = LocalizedStrings.AdditionalPayment_ConfirmButton;
            ReviewPaymentText = LocalizedStrings.AdditionalPayment_ReviewAndComplete;
        }

        public static ReviewPaymentViewModel NewInstance(PaymentMethodDTO autoPaymentMethod, decimal paymentAmount,
            string deviceId, string lineId, PhysicalDeviceType deviceType)
        {
            var model = DependencyContainer.Get<ReviewPaymentViewModel>();
            // autoPaymentMethod must be non-null, since its card type and last four digits are
            // read below.
            model._autoPaymentMethod = autoPaymentMethod;
            model._paymentAmount = paymentAmount;
            model._deviceId = deviceId;
            model._lineId = lineId;
            model._deviceType = deviceType;
            model._amountString = paymentAmount.ToAmountWithDollarSignString();
            // Format arguments are, in order, the card type text, the last four digits and the
            // formatted amount.
            model.CardChargedText = string.Format(LocalizedStrings.AdditionalPayment_CardTypeCharge,
                CreditCardUtil.CreditCardTypeToText[autoPaymentMethod.CardType], autoPaymentMethod.Last4CN, model._amountString);

            return model;
        }

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.MakeAdditionalReviewPayment
            .PageView;

        public Action<String, PhysicalDeviceType> OnReviewPaymentConfirmed { get; set; }
        public ReactiveUI.ReactiveCommand<System.Reactive.Unit, Task> ConfirmPaymentCommand { get; set; }
        public String CardChargedText { get; set; }
        public String ConfirmButtonText { get; set; }
        public String ReviewPaymentText { get; set; }

        /// <summary>
        /// Any exception from the payment call is caught here and shown as a generic error alert,
        /// so callers never see it.
        /// </summary>
        public async Task OnConfirmPayment()
        {
            try
            {
                ProgressHUDHandler?.ShowProgressHUD("");
                await _billingService.MakeOneTimePayment(_deviceId, _paymentAmount);
                // Reached only after the payment call returns without throwing, so a failed
                // payment triggers no refresh.
                TriggerCacheRefresh(CacheRefreshType.MakeAdditionalPaymentChange, null, false);
                var alertOptions = new PaymentProcessingAlertOptions
                {
                    AutoPaymentMethod = _autoPaymentMethod,
                    PaymentAmount = _paymentAmount,
                    PrimaryButtonText = LocalizedStrings.Alert_Ok,
                    Title = LocalizedStrings.PaymentProcessing_AlertTitle,
                    Description = LocalizedStrings.PaymentProcessing_FewMinutes,
                    PaymentAmountTitle = LocalizedStrings.PaymentProcessing_PaymentAmount,
                    PaymentMethodTitle = LocalizedStrings.PaymentProcessing_PaymentMethod,
                    OnDismissed = (() =>
                    {
                        AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        AnalyticsManager.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                        OnReviewPaymentConfirmed?.Invoke(_lineId, _deviceType);
                    })
                };
                AnalyticsManager?.Track(AnalyticsConstants.EventNames.MakeAdditionalReviewPayment
                    .ConfirmPaymentButtonAction);
                AnalyticsManager.Track(AnalyticsConstants.EventNames.MakeAdditionalReviewPayment
                    .MakeAdditionalPaymentModalView);
                // Set only on the success path, after the payment has been submitted.
                AppFeedbackManager.ShouldAttemptToDisplayDynamicFeedbackAlert = true;
                AlertHandler?.ShowAlert(alertOptions);
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "OnConfirmPayment() Failed: ", ex);
                var alertOptions = new AlertOptions
                {
                    Title = LocalizedStrings.Alert_GenericErrorTitle,
                    Message = LocalizedStrings.Alert_GenericErrorMessage,
                    OnPrimaryButtonCallToAction = () =>
                    {
                        AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                        return Task.CompletedTask;
                    }
                };
                AlertHandler?.ShowAlert(alertOptions, false);
            }

            // Sits after the try/catch, so the HUD is dismissed after the success alert or the
            // error alert has been shown.
            ProgressHUDHandler?.DismissProgressHUD();
        }
    }
}
