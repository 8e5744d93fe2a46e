/*
 * Shows the chosen amount and card for a one-time statement payment and submits it. NewInstance
 * resolves an instance from the dependency container, stores the balance segment, card and amount
 * in fields, and builds the two summary rows. Later, SetupOTMPInput turns those same fields into
 * the request body that MakePaymentButtonPressed sends through the payment service. The
 * make-payment path dismisses related banners and shows a progress overlay. On every outcome it
 * hands the response, or null, to OnMakePayment and records a complete or failed analytics event.
 * Cancel only asks for confirmation through an alert wired to OnDismiss and OnGoBack.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Threading.Tasks;
using ReactiveUI;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.Utils;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Views;

using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class ReviewStatementPaymentViewModel : ScreenViewModel
    {
        #region Constants

        private static readonly string TAG = typeof(ReviewStatementPaymentViewModel).Name;

        #endregion

        #region Instance Fields

        /// <summary>
        /// Resolved by the field initializer whenever an instance is constructed, whatever
        /// NewInstance is later given.
        /// </summary>
        readonly IMobilePaymentMethodService _mobilePaymentMethodService = DependencyContainer.Get<IMobilePaymentMethodService>();
        decimal _paymentAmount;
        PaymentMethodDTO _currentPaymentMethod;
        BalanceSegment _balanceSegment;

        /// <summary>
        /// Substrings looked for in the message of a failed payment response with status 405. Any
        /// one of them turns that failure into the no-balance-due alert; other failures get no
        /// alert from this class.
        /// </summary>
        const string noBalanceDueString1 = "exceeds the amount owed";
        const string noBalanceDueString2 = "Invoice type not associated with segment.";
        const string noBalanceDueString3 = "Payment amount does not match balance segment balance.";

        #endregion

        #region Initializers

        /// <summary>
        /// currentPaymentMethod must be non-null, since it is read here and again in
        /// SetupOTMPInput. An instance built only through the constructor has no payment method, so
        /// its payment request fails before reaching the service.
        /// </summary>
        public static ReviewStatementPaymentViewModel NewInstance(
            BalanceSegment balanceSegment,
            PaymentMethodDTO currentPaymentMethod,
            decimal paymentAmount)
        {
            var viewModel = DependencyContainer.Get<ReviewStatementPaymentViewModel>();
            viewModel._balanceSegment = balanceSegment;
            viewModel._currentPaymentMethod = currentPaymentMethod;
            viewModel._paymentAmount = paymentAmount;

            // The card row gets Last4CN as its number, together with the card type.
            CreditCard creditCard = new CreditCard
            {
                Number = currentPaymentMethod.Last4CN,
                CardType = currentPaymentMethod.CardType
            };

            // List order is display order: amount first, then the card.
            viewModel.PaymentInformationViewModels = new List<PaymentInformationViewModel>
            {
                new PaymentInformationViewModel(LocalizedStrings.PaymentProcessing_PaymentAmount, $"{paymentAmount.ToAmountWithDollarSignString()}"),
                new PaymentInformationViewModel(LocalizedStrings.PaymentProcessing_PaymentMethod, creditCard),
            };

            return viewModel;
        }

        public ReviewStatementPaymentViewModel()
        {
            ScreenTitle = LocalizedStrings.OneTimeManualPayment_Review_Payment;
            DescriptionTitle = LocalizedStrings.OneTimeManualPayment_Review_And_Complete_Payment;
            ReviewDescription = LocalizedStrings.OneTimeManualPayment_Review_Description;
            MakePaymentCTAText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton;
            CancelCTAText = LocalizedStrings.Alert_Cancel;
            // ReactiveCommand.Create with a Task-returning method makes the Task itself the
            // command's result. The command therefore reports completion once the payment call has
            // started, not when it ends.
            MakePaymentCTA = ReactiveCommand.Create(MakePaymentButtonPressed);
            CancelCTA = ReactiveCommand.Create(CancelButtonPressed);
        }

        #endregion

        #region Overridden Members

        /// <summary>
        /// All shown data is passed in through NewInstance; nothing in this class loads from a
        /// service on start.
        /// </summary>
        protected override bool HasOnlyPreloadedData => true;

        protected override string InitializedAnalyticsId => AnalyticsConstants.EventNames.OTMPFlow.ReviewPayment.PageView;
        protected override (bool isAbandonment, string analyticsEventId, Dictionary<string, object> analyticsValues) AnayticsFeatureAbandonOnNavigatingAway => (false, AnalyticsFeatures.OTMP.OneTimePaymentAbandon,
           new Dictionary<string, object>
           {
               { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
               { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
           });

        /// <summary>
        /// Holds the same refresh type that MakePaymentButtonPressed triggers after MakeOTMP
        /// returns.
        /// </summary>
        protected override List<CacheRefreshType> CacheRefreshTypes => new List<CacheRefreshType>
        {
            CacheRefreshType.OTMPPaymentSuccessful
        };

        #endregion

        #region Bindable properties

        public string DescriptionTitle { get; private set; }
        public string ReviewDescription { get; private set; }
        public string MakePaymentCTAText { get; private set; }
        public string CancelCTAText { get; private set; }
        public List<PaymentInformationViewModel> PaymentInformationViewModels { get; set; }

        public Action<OneTimePaymentResponse> OnMakePayment { get; set; }
        public Action OnDismiss { get; set; }
        public Action OnGoBack { get; set; }
        public ReactiveCommand<Unit, Task> MakePaymentCTA { get; set; }
        public ReactiveCommand<Unit, Unit> CancelCTA { get; set; }

        #endregion

        #region Private Functions

        async Task MakePaymentButtonPressed()
        {
            // Stays null unless MakeOTMP returns. Every failure path therefore reaches finally
            // with null, and OnMakePayment receives null.
            OneTimePaymentResponse paymentResponse = null;
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.OTMPFlow.CommonActions.MakePaymentButtonAction);
            try
            {
                DimissBannersIfAny();
                ProgressHUDHandler?.ShowProgressHUD(LocalizedStrings.OneTimeManualPayment_PaymentProcessingMessage);
                // SetupOTMPInput runs inside the try, so a missing payment method is caught by the
                // general Exception handler just like a service failure.
                paymentResponse = await _mobilePaymentMethodService.MakeOTMP(SetupOTMPInput());
                // Reached only when MakeOTMP completes without throwing, whatever PaymentStatus
                // the response carries.
                TriggerCacheRefresh(CacheRefreshType.OTMPPaymentSuccessful);
            }
            catch (ApiClientException apiClientException)
            {
                Logger.Error(TAG, "MakePaymentButtonPressed failed - ApiClientException: ", apiClientException.HttpResponseMessage.ToString());
                // The error body is read synchronously with Result inside the catch. An empty or
                // whitespace body skips the alert check entirely.
                var result = apiClientException.HttpResponseMessage?.Content?.ReadAsStringAsync().Result;
                if (!string.IsNullOrWhiteSpace(result))
                {
                    if (apiClientException.StatusCode.Equals(405))
                    {
                        // A body that is not a JSON object with a "message" field gives an empty
                        // message, since an exception here, inside a catch block, would not be
                        // caught by the later Exception handler.
                        String message = PaymentMethodAlertsUtil.GetResponseMessage(result) ?? string.Empty;
                        // Case-sensitive substring match: a message containing "exceeds the amount
                        // owed" anywhere in its text is enough.
                        if (message.Contains(noBalanceDueString1) || message.Contains(noBalanceDueString2) || message.Contains(noBalanceDueString3))
                        {
                            String modalViewName = AnalyticsEvents.OTMP.ModalViewNoPaymentDue;
                            var attributes = new Dictionary<string, object>
                            {
                                { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
                            };

                            // OnDismiss is handed to the alert so it can end the flow. The finally
                            // block still calls OnMakePayment with null and tracks a failed
                            // payment.
                            AlertHandler?.DisplayAlert(AnalyticsManager, modalViewName, PaymentMethodAlertsUtil.GetNoBalanceDueAlert(OnDismiss, AnalyticsManager), attributes);
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.Error(TAG, "MakePaymentButtonPressed failed - Exception: ", exception.Message.ToString());
            }
            finally
            {
                // Only COMPLETED or SUCCESS count as complete. A response with any other status
                // still reaches OnMakePayment but is tracked as failed, as is a null response.
                var analyticsFeatureString = paymentResponse != null && (paymentResponse.PaymentStatus == PaymentStatus.COMPLETED || paymentResponse.PaymentStatus == PaymentStatus.SUCCESS) ?
                    AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentComplete : AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFailed;

                OnMakePayment?.Invoke(paymentResponse);
                AnalyticsManager?.Track(analyticsFeatureString);
                // Dismissed last, after the synchronous OnMakePayment callback, so the overlay
                // stays up while the callback runs.
                ProgressHUDHandler?.DismissProgressHUD();
            }
        }

        private void DimissBannersIfAny()
        {
            // These banners are cleared for the rest of the sign-in session before the request is
            // sent, even if the payment then fails.
            BannerAlertManager.DismissForThisSignInSession(BannerAlertCategoryType.BillStatementManualPayment_PastDue);
            BannerAlertManager.DismissForThisSignInSession(BannerAlertCategoryType.BillStatementManualPayment_HotLined);
            BannerAlertManager.DismissForThisSignInSession(BannerAlertCategoryType.OTMPFailed);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Does not leave the screen itself; the alert options built from OnDismiss and OnGoBack
        /// decide what happens next.
        /// </summary>
        private void CancelButtonPressed()
        {
            var attributes = new Dictionary<string, object>
            {
                { AnalyticsVariables.OTMP.MsgContext, AnalyticsValues.OTMP.BillPay },
                { AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsValues.OTMP.OneTimePayment }
            };

            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction, attributes);
            AlertHandler?.ShowAlert(OTMPFlowAlertUtil.OTMPFlowCancelAlertOptions(AnalyticsManager, OnDismiss, OnGoBack));
            AnalyticsManager?.Track(AnalyticsEvents.OTMP.ModalViewCancelPayment);
        }

        private OTMPBody SetupOTMPInput()
        {
            // Card fields come from the stored payment method, mopNumber getting the same Last4CN
            // shown in the card row. The amount is the one shown in the summary row.
            return new OTMPBody
            {
                balanceSegment = _balanceSegment,
                paymentAmount = _paymentAmount,
                token = _currentPaymentMethod.Token,
                paymentType = _currentPaymentMethod.PaymentType,
                cardType = _currentPaymentMethod.CardType,
                mopNumber = _currentPaymentMethod.Last4CN,
            };
        }
        #endregion
    }
}
