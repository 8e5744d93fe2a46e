/*
 * Builds a modal result screen for a one-time payment. NewInstance maps a payment response to a
 * title, an icon name, card header and text, accessibility text, and a list of detail rows; a null
 * or FAILED response gets the failure texts and no rows. NewPaymentScheduledInstance builds a
 * "submitted" screen with no rows and records a flag. The page-view analytics id is computed from
 * that flag and PaymentStatus each time the base reads InitializedAnalyticsId, so it reflects
 * whatever the factory set.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.ViewModels.Common;
using ZalvaTo.Lib.Core.ViewModels.Interfaces;
using ZalvaTo.Lib.Core.ViewModels.Views;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.ViewModels.Screens
{
    public class PaymentStatusViewModel : ScreenViewModel, IModalViewModel
    {
        /// <summary>
        /// Appended to the payment date after it is converted to Eastern time.
        /// </summary>
        private const string EasternTimeString = " ET";

        /// <summary>
        /// Set only by NewPaymentScheduledInstance; when true it overrides PaymentStatus in
        /// DeterminePageView.
        /// </summary>
        private bool _paymentSubmittedOnSave;
        public PaymentStatusViewModel() : base()
        {
        }

        public bool HasRightCTA => false;
        protected override string InitializedAnalyticsId => DeterminePageView();
        protected override bool HasOnlyPreloadedData => true;

        public static PaymentStatusViewModel NewInstance(OneTimePaymentResponse paymentResponse)
        {
            var viewModel = DependencyContainer.Get<PaymentStatusViewModel>();
            // Labels are assigned before SetupPaymentCards runs, because the rows take their
            // titles from these properties.
            viewModel.PaymentAmountText = LocalizedStrings.AdditionalPayment_PaymentAmount;
            viewModel.PaymentMethodText = LocalizedStrings.AutoPay_PaymentMethod;
            viewModel.PaymentDateText = LocalizedStrings.OneTimeManualPayment_PaymentDate;
            viewModel.ConfirmationCodeText = LocalizedStrings.OneTimeManualPayment_ConfirmationCode;

            // A null response is treated as a failure. PaymentStatus is forced to FAILED, so
            // DeterminePageView reports the failed page view.
            if ((paymentResponse == null)
                || paymentResponse.PaymentStatus == PaymentStatus.FAILED)
            {
                viewModel.PaymentStatus = PaymentStatus.FAILED;
                viewModel.HasNoPaymentItems = true;
                viewModel.ScreenTitle = LocalizedStrings.OneTimeManualPayment_HeaderFailed;

                viewModel.PaymentStatusImage = "ki_caution_circle_f";
                viewModel.PaymentStatusCardHeader = LocalizedStrings.OneTimeManualPayment_TitleFailed;
                viewModel.PaymentStatusCardText = LocalizedStrings.OneTimeManualPayment_TextFailed;

                // Accessibility text is the header's accessibility string, then ", ", then the
                // card header.
                viewModel.PaymentStatusAccessiblityText = $"{LocalizedStrings.OneTimeManualPayment_HeaderFailedAccessibility}, {viewModel.PaymentStatusCardHeader}";
            }
            else
            {
                // A status other than SCHEDULED or COMPLETED keeps its value, but title, icon and
                // texts stay unset, HasNoPaymentItems stays false and rows are still built.
                viewModel.PaymentStatus = paymentResponse.PaymentStatus;

                switch (paymentResponse.PaymentStatus)
                {
                    case PaymentStatus.SCHEDULED:
                        {
                            viewModel.ScreenTitle = LocalizedStrings.OneTimeManualPayment_HeaderPending;

                            viewModel.PaymentStatusImage = "ki_caution_circle_f";
                            viewModel.PaymentStatusCardHeader = LocalizedStrings.OneTimeManualPayment_TitlePending;
                            viewModel.PaymentStatusCardText = LocalizedStrings.OneTimeManualPayment_TextPending;

                            viewModel.PaymentStatusAccessiblityText = $"{LocalizedStrings.OneTimeManualPayment_HeaderPendingAccessibility}, {viewModel.PaymentStatusCardHeader}";
                            viewModel.HasNoPaymentItems = false;
                            break;
                        }
                    case PaymentStatus.COMPLETED:
                        {
                            viewModel.ScreenTitle = LocalizedStrings.OneTimeManualPayment_HeaderComplete;

                            viewModel.PaymentStatusImage = "ki_checkmark_circle_f";
                            viewModel.PaymentStatusCardHeader = LocalizedStrings.OneTimeManualPayment_TitleSuccess;
                            viewModel.PaymentStatusCardText = LocalizedStrings.OneTimeManualPayment_TextSuccess;

                            viewModel.PaymentStatusAccessiblityText = $"{LocalizedStrings.OneTimeManualPayment_HeaderSuccessAccessibility}, {viewModel.PaymentStatusCardHeader}";
                            viewModel.HasNoPaymentItems = false;
                            break;
                        }
                    default:
                        break;
                }

                // Rows are built for every non-null response that is not FAILED, including
                // statuses the switch ignores.
                viewModel.PaymentInformationViewModels = viewModel.SetupPaymentCards(paymentResponse);
            }

            return viewModel;
        }

        /// <summary>
        /// PaymentStatus, the row list and the row labels are not set here, so
        /// PaymentInformationViewModels stays null. When the flag is false, DeterminePageView falls
        /// back to the unset PaymentStatus.
        /// </summary>
        public static PaymentStatusViewModel NewPaymentScheduledInstance(bool paymentSubmittedOnSave)
        {
            var viewModel = DependencyContainer.Get<PaymentStatusViewModel>();
            viewModel._paymentSubmittedOnSave = paymentSubmittedOnSave;
            viewModel.ScreenTitle = LocalizedStrings.OneTimeManualPayment_TitleSubmitted;

            viewModel.PaymentStatusImage = "ki_caution_circle_f";
            viewModel.PaymentStatusCardHeader = LocalizedStrings.OneTimeManualPayment_HeaderSubmitted;
            viewModel.PaymentStatusCardText = LocalizedStrings.OneTimeManualPayment_TextSubmitted;

            viewModel.PaymentStatusAccessiblityText = $"{LocalizedStrings.OneTimeManualPayment_HeaderSubmittedAccessibility}, {viewModel.PaymentStatusCardHeader}";
            viewModel.HasNoPaymentItems = true;
            return viewModel;
        }

        public bool HasNoPaymentItems { get; set; }

        public string PaymentStatusImage { get; set; }
        public string PaymentStatusCardHeader { get; set; }
        public string PaymentStatusCardText { get; set; }
        public string PaymentStatusAccessiblityText { get; set; }

        public string PaymentAmountText { get; set; }
        public string PaymentMethodText { get; set; }
        public string PaymentDateText { get; set; }
        public string ConfirmationCodeText { get; set; }

        public PaymentStatus PaymentStatus { get; set; }

        /// <summary>
        /// Invoked by CloseValidate just before the modal is allowed to close.
        /// </summary>
        public Action OnDismiss { get; set; }

        public List<PaymentInformationViewModel> PaymentInformationViewModels { get; set; }

        /// <summary>
        /// A scheduled payment yields 2 rows (amount and card); a completed one yields 4 (adding
        /// date and confirmation code). A null response yields an empty list, though NewInstance
        /// passes only non-null responses.
        /// </summary>
        private List<PaymentInformationViewModel> SetupPaymentCards(OneTimePaymentResponse _paymentResponse)
        {
            if (_paymentResponse != null)
            {
                var paymentCards = new List<PaymentInformationViewModel>
                {
                    new PaymentInformationViewModel(PaymentAmountText, _paymentResponse.PaymentAmountApplied.ToAmountWithDollarSignString(false)),
                    new PaymentInformationViewModel(PaymentMethodText, new CreditCard
                    {
                        CardType = _paymentResponse.CardType,
                        Number = _paymentResponse.LastFourCN
                    }),
                };

                if (_paymentResponse.PaymentStatus == PaymentStatus.COMPLETED)
                {
                    // Example shape: the payment date is shown in Eastern time as a full
                    // month-day-year string followed by " ET".
                    paymentCards.Add(new PaymentInformationViewModel(PaymentDateText, _paymentResponse.PaymentDate.ToEasternDateTime().ToFullMonthDayYearString() + EasternTimeString));
                    paymentCards.Add(new PaymentInformationViewModel(ConfirmationCodeText, _paymentResponse.ConfirmationNumber));
                }

                return paymentCards;
            }
            return new List<PaymentInformationViewModel>();
        }

        public virtual Action OnCloseDismissed => null;
        public virtual Action OnSaveDismissed => null;

        /// <summary>
        /// Always false, matching HasRightCTA being false; this screen offers no save action.
        /// </summary>
        public Task<bool> SaveValidate()
        {
            return Task.FromResult(false);
        }

        public Task<bool> CloseValidate()
        {
            // Closing is never blocked; the dismiss callback fires first.
            OnDismiss?.Invoke();
            return Task.FromResult(true);
        }

        public virtual void TrackSaveSelected()
        {
        }

        public virtual void TrackCloseSelected()
        {
            AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CloseAction);
        }

        public void TrackModalDismissed()
        {
        }
        /// <summary>
        /// The flag is checked first, then SCHEDULED, then COMPLETED. Any other status, including
        /// FAILED, maps to the failed page view.
        /// </summary>
        private string DeterminePageView()
        {
            if (_paymentSubmittedOnSave)
            {
                return AnalyticsEvents.OTMP.SubmittedPageView;
            }
            if (PaymentStatus == PaymentStatus.SCHEDULED)
            {
                return AnalyticsEvents.OTMP.PendingPageView;
            }
            else if (PaymentStatus == PaymentStatus.COMPLETED)
            {
                return AnalyticsEvents.OTMP.SuccessPageView;
            }
            else
            {
                return AnalyticsEvents.OTMP.FailedPageView;
            }
        }
    }
}
