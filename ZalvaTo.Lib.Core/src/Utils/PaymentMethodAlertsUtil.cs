using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;
using AnalyticsConstantsFile = ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Factory methods that build AlertOptions for payment-method and payment dialogs. Each button
    /// callback fires its analytics events, so the order of those events is part of the behaviour.
    /// </summary>
    public static class PaymentMethodAlertsUtil
    {
        /// <summary>
        /// Create Alert Options to display an alert when a payment method fails to be created
        /// </summary>
        /// <returns>Alert option containing information for Add Payment Method Failed.</returns>
        public static AlertOptions GetAddOrEditPaymentMethodFailedAlertOptions(bool isNewPaymentMethod, IAnalyticsManager analyticsManager)
        {
            // The same context and feature values go with both the OK and the modal-cancel events,
            // so both are reported under bill pay and AutoPay management.
            var values = new Dictionary<string, object>
            {
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
            };

            // The new-card case gets a specific add-failed message, but an edit falls back to the
            // generic sign-in error message.
            return new AlertOptions
            {
                Title = isNewPaymentMethod ? LocalizedStrings.ManagePaymentMethod_Alert_Title : LocalizedStrings.ManagePaymentMethod_Edit_Alert_Title,
                Message = isNewPaymentMethod ? LocalizedStrings.ManagePaymentMethod_Add_Alert_Message : LocalizedStrings.SignIn_GenericErrorMessage,
                AlertType = AlertType.Error,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // The OK tap is tracked first and then the modal close; analyticsManager may
                    // be null, in which case nothing is tracked.
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, values);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, values);

                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Verify Duplicate Card on Alert Dialog.
        /// </summary>
        /// <param name="exception">API Client Exception</param>
        /// <returns>True when the API reports that the card is already in the customer wallet.</returns>
        public static async Task<bool> DuplicateCard(ApiClientException exception)
        {
            // A missing response or content yields an empty string, so a bodiless exception gives
            // false instead of throwing.
            var responseAPIJson = await (exception.HttpResponseMessage?.Content?.ReadAsStringAsync() ?? Task.FromResult(string.Empty));
            // All three must hold: a non-empty body, a "message" text with that phrase, and status
            // 405. A body that is not a JSON object, or that has no "message" key, gives false.
            return responseAPIJson != string.Empty &&
                   GetResponseMessage(responseAPIJson)?.Contains("Card already in customer wallet") == true && exception.StatusCode.Equals(405);
        }

        /// <summary>
        /// The "message" text of an error response body, or null when the body is not a JSON
        /// object or has no "message" key.
        /// </summary>
        public static string GetResponseMessage(string responseJson)
        {
            try
            {
                return (JsonConvert.DeserializeObject(responseJson) as JObject)?.GetValue("message")?.ToString();
            }
            catch (JsonException)
            {
                return null;
            }
        }

        /// <summary>
        /// Create Alert Options to display an alert when a manual payment is pending
        /// </summary>
        /// <returns>Alert option containing information for manual payment alert.</returns>
        public static AlertOptions PaymentPending(Action action, IAnalyticsManager analyticsManager)
        {
            // The pending-payment dialog has a single OK button and no image.
            return new AlertOptions
            {
                Title = LocalizedStrings.OneTimeManualPayment_TitlePendingAutoPay,
                Message = LocalizedStrings.OneTimeManualPayment_TextPendingAutoPay,
                AlertType = AlertType.NoImage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    // Unlike the duplicate-card alerts, action is invoked without a null check, so
                    // a null action throws when OK is tapped.
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    // The caller's action runs between the OK event and the modal-cancel event, so
                    // both events bracket it.
                    action();
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Create Alert Options to display an alert when the current balance is zero
        /// </summary>
        /// <returns>Alert option containing information for create no balance due alert.</returns>
        public static AlertOptions GetNoBalanceDueAlert(Action action, IAnalyticsManager analyticsManager)
        {
            // This is the zero-balance dialog. Its callback has the same shape as PaymentPending,
            // and action must not be null.
            return new AlertOptions
            {
                Title = LocalizedStrings.OneTimeManualPayment_TitleFailedZeroBalance,
                Message = LocalizedStrings.OneTimeManualPayment_TextFailedZeroBalance,
                AlertType = AlertType.NoImage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    action();
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);

                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Create Alert Options to display an alert when trying to add duplicate payment method
        /// </summary>
        /// <param name="action">Action to be performed on payment methods screen.</param>
        /// <param name="cardType">Card Type</param>
        /// <param name="last4CN">Last 4 digits of the card</param>
        /// <returns>Alert option containing information for Add Payment Method Failed.</returns>
        public static AlertOptions GetAddDuplicatePaymentMethodFailedAlertOptions(Action action, CreditCardType cardType, string last4CN, IAnalyticsManager analyticsManager)
        {
            // The message is filled with the card label for cardType and then last4CN, in that
            // order, matching the placeholders of the format string.
            return new AlertOptions
            {
                Title = LocalizedStrings.ManagePaymentMethod_Duplicate_Alert_Title,
                Message = string.Format(LocalizedStrings.ManagePaymentMethod_Add_Duplicate_Alert, CreditCardUtil.DetermineCreditCardLabel(cardType),
                    last4CN),
                AlertType = AlertType.ContactInfoVerification,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.OKAction);
                    // A null action is skipped, so this dialog only logs analytics.
                    action?.Invoke();
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Create Alert Options to display an alert when trying to select duplicate payment method
        /// </summary>
        /// <param name="action">Action to be performed on Payment activity.</param>
        /// <param name="cardType">Card Type</param>
        /// <param name="last4CN">Last 4 digits of the card</param>
        /// <returns>Alert option containing information for Add Payment Method Failed.</returns>
        public static AlertOptions GetSelectDuplicatePaymentMethodFailedAlertOptions(Action action, Action actionSecondaryButton, CreditCardType cardType,
            string last4CN, IAnalyticsManager analyticsManager)
        {
            // This is the same duplicate-card text as the add variant, plus a second button that
            // leads to managing payment methods.
            return new AlertOptions
            {
                Title = LocalizedStrings.ManagePaymentMethod_Duplicate_Alert_Title,
                Message = string.Format(LocalizedStrings.ManagePaymentMethod_Add_Duplicate_Alert, CreditCardUtil.DetermineCreditCardLabel(cardType),
                    last4CN),
                AlertType = AlertType.ContactInfoVerification,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = LocalizedStrings.ManagePaymentMethod_Title,
                OnPrimaryButtonCallToAction = () =>
                {
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.OKAction);
                    action?.Invoke();
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    // Only the primary path also records the one-time-payment feature event, after
                    // the modal-cancel event.
                    analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature);
                    return Task.CompletedTask;
                },
                OnSecondaryButtonCallToAction = () =>
                {
                    // The manage-payment-methods event is logged before the caller's secondary
                    // action runs.
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.OTMPFlow.SelectPaymentMethod.ManagePaymentMethod);
                    actionSecondaryButton?.Invoke();
                    analyticsManager?.Track(Resources.AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Create Alert Options to display an alert when the user has the max number of cards in their wallet and tries to add another.
        /// </summary>
        /// <returns>Alert option containing information for Add Payment Method Failed.</returns>
        public static AlertOptions NumberOfCardsExceeded(IAnalyticsManager AnalyticsManager)
        {
            // The parameter here is capitalised AnalyticsManager, unlike the other methods, and
            // the lambdas below capture it.
            var values = new Dictionary<string, object>
            {
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
            };

            return new AlertOptions
            {
                Title = LocalizedStrings.ManagePaymentMethod_Alert_Title,
                Message = LocalizedStrings.ManagePaymentMethod_Alert_Message,
                AlertType = AlertType.NoImage,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction, values);
                    AnalyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, values);
                    // The feature-abandon event goes without the context values, after the two
                    // common events.
                    AnalyticsManager?.Track(AnalyticsConstantsFile.AnalyticsFeatures.OTMP.ManagePaymentFeatureAbandon);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Create Alert Options to display an alert when a payment method has an invalid ZIP
        /// </summary>
        /// <returns>Alert option containing information for Add Payment Method Failed.</returns>
        public static AlertOptions GetUnableToAddCardZIPPaymentMethodFailedAlertOptions(Action action, IAnalyticsManager analyticsManager)
        {
            // This dialog is for a ZIP that fails to match; it has a single OK button, and a null
            // action is allowed.
            return new AlertOptions
            {
                Title = LocalizedStrings.ManagePaymentMethod_Unable_To_Add,
                Message = LocalizedStrings.ManagePaymentMethod_Zip_Not_Matching,
                AlertType = AlertType.ContactInfoVerification,
                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,
                OnPrimaryButtonCallToAction = () =>
                {
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.OKAction);
                    action?.Invoke();
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel);
                    return Task.CompletedTask;
                }
            };
        }

        /// <summary>
        /// Creates alert options to be displayed when user is setting up AutoPay after making a payment
        /// </summary>
        /// <param name="updatePaymentMethodAndMakePaymentTask">Task that updates the payment method and call the make payment function</param>
        /// <param name="analyticsManager">analyticsManager</param>
        /// <param name="isEditPaymentScreenAutoPay">Indicates whether context is autopay after payment or introduction proces </param>
        /// <returns>Alert option containing information for an alert informing the AutoPay setup flow</returns>
        public static AlertOptions SetAutoPayAndMakePaymentAlertOptions(Func<Task> updatePaymentMethodAndMakePaymentTask, IAnalyticsManager analyticsManager, bool isEditPaymentScreenAutoPay)
        {
            // This dictionary is shared by the save-and-pay event and both cancel events.
            var values = new Dictionary<string, object>
            {
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgContext, AnalyticsConstantsFile.AnalyticsValues.OTMP.BillPay},
                {AnalyticsConstantsFile.AnalyticsVariables.OTMP.MsgFeatureName, AnalyticsConstantsFile.AnalyticsValues.OTMP.AutoPayManagement}
            };

            // The flag picks every text: the AutoPay copy, with legal disclaimer, or the
            // save-and-make-payment copy, which has no disclaimer.
            return new AlertOptions
            {
                Title = isEditPaymentScreenAutoPay ? LocalizedStrings.AutoPay_Alert : LocalizedStrings.SaveAndMakePayment_Alert_Title,
                Message = isEditPaymentScreenAutoPay ? LocalizedStrings.AutoPay_AlertMessage : LocalizedStrings.SaveAndMakePayment_Alert_Message,
                AlertType = AlertType.Action,
                DisclaimerText = isEditPaymentScreenAutoPay ? LocalizedStrings.AutoPay_LegalCopy : null,
                PrimaryButtonCallToActionText = isEditPaymentScreenAutoPay ? LocalizedStrings.AutoPay_MakePayment : LocalizedStrings.SaveAndMakePayment,
                SecondaryButtonCallToActionText = LocalizedStrings.Cancel,
                OnPrimaryButtonCallToAction = async () =>
                {
                    // The tap is tracked before the task starts, so it is logged even if the
                    // update or payment later fails.
                    analyticsManager?.Track(AnalyticsConstantsFile.AnalyticsEvents.OTMP.SaveAndMakePaymentAction, values);
                    // A null delegate completes at once. An exception from the task surfaces
                    // through the awaited callback.
                    await (updatePaymentMethodAndMakePaymentTask?.Invoke() ?? Task.CompletedTask);
                },
                OnSecondaryButtonCallToAction = () =>
                {
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.CancelAction, values);
                    analyticsManager?.Track(AnalyticsConstants.EventNames.CommonActions.ModalCancel, values);
                    return Task.CompletedTask;
                }
            };
        }
    }
}
