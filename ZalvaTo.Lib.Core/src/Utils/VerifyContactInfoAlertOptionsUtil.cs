/*
 * Builds AlertOptions for failures during contact-info verification, each with a title, message,
 * button texts and callbacks. Every callback records analytics through the manager, skipping it
 * when null, and returns an already completed task. In each callback the button-specific event is
 * tracked first, any caller-supplied actions run next, and ModalCancel is tracked last. Only the
 * unable-to-verify alert has a second button. Its Cancel path is also the only one that sets a
 * toast model.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using static ZalvaTo.Lib.Core.Resources.AnalyticsConstantsFile.AnalyticsEvents;

namespace ZalvaTo.Lib.Core.Utils
{
    public static class VerifyContactInfoAlertOptionsUtil
    {
        /// <summary>
        /// Alert for a rejected verification code. It has a single OK button that only records
        /// analytics.
        /// </summary>
        public static AlertOptions GetAlertOptionsForApiClientException400(IAnalyticsManager analyticsManager)
        {
            return new AlertOptions
            {
                Title = LocalizedStrings.Alert_UnableToVerifyTitle,
                Message = LocalizedStrings.Alert_InCorrectVerificationCodeMessage,
                AlertType = AlertType.ContactInfoVerification,

                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,

                        OnPrimaryButtonCallToAction = () =>
                 {
                     // Records the OK tap and then the modal close. The callback has no other
                     // effect.
                     analyticsManager?.Track(CommonActions.GenericOkButton);
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 }
            };
        }

        /// <summary>
        /// Alert for reaching the attempt limit. Its OK button also runs the caller's dismiss
        /// action.
        /// </summary>
        public static AlertOptions GetAlertOptionsForApiClientException423(IAnalyticsManager analyticsManager, Action dismissAction)
        {
            return new AlertOptions
            {
                Title = LocalizedStrings.Alert_MaximumAttemptsTitle,
                Message = LocalizedStrings.Alert_MaximumAttemptsMessage,
                AlertType = AlertType.ContactInfoVerification,

                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,

                        OnPrimaryButtonCallToAction = () =>
                 {
                     analyticsManager?.Track(CommonActions.GenericOkButton);
                     // Dismissal runs between the two tracked events. A null action is skipped.
                     dismissAction?.Invoke();
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 }
            };
        }

        /// <summary>
        /// The message is supplied by the caller. This is the only alert here with both Try Again
        /// and Cancel buttons.
        /// </summary>
        public static AlertOptions GetAlertOptionsForUnableToVerify(IAnalyticsManager analyticsManager, Action setToastModel, Action dismissAction, string Message)
        {
            return new AlertOptions
            {
                Title = LocalizedStrings.Alert_UnableToVerifyTitle,
                Message = Message,
                AlertType = AlertType.ContactInfoVerification,

                PrimaryButtonCallToActionText = LocalizedStrings.LoadingError_TryAgain,
                SecondaryButtonCallToActionText = LocalizedStrings.Alert_Cancel,

                        OnPrimaryButtonCallToAction = () =>
                 {
                     // Try Again only records analytics. Any retry happens outside this callback.
                     analyticsManager?.Track(ContactInfoVerification.TryAgainButtonAction);
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 },
                        OnSecondaryButtonCallToAction = () =>
                 {
                     // Cancel records its event, sets the toast model, dismisses, then records the
                     // modal close. Null actions are skipped.
                     analyticsManager?.Track(CommonActions.GenericCancelAction);
                     setToastModel?.Invoke();
                     dismissAction?.Invoke();
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 }
            };
        }

        /// <summary>
        /// Alert for a code that could not be sent. It has a single OK button with analytics only.
        /// </summary>
        public static AlertOptions GetAlertOptionsForTimeOutOrUnknownExceptions(IAnalyticsManager analyticsManager)
        {
            return new AlertOptions
            {
                Title = LocalizedStrings.Alert_UnableToSendCodeTitle,
                Message = LocalizedStrings.Alert_UnableToSendCodeMessage,
                AlertType = AlertType.ContactInfoVerification,

                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,

                        OnPrimaryButtonCallToAction = () =>
                 {
                     analyticsManager?.Track(CommonActions.GenericOkButton);
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 }
            };
        }   
        
        /// <summary>
        /// Alert for a locked verification state. The message names which kind of contact info
        /// could not be verified.
        /// </summary>
        public static AlertOptions GetVerifyContactInfoLockedStateAlertOptions(
            IAnalyticsManager analyticsManager,
            ContactInfoVerificationMethod contactInfoMethod)
        {
            // EMAIL selects the email-address text. Any other method selects the phone-number
            // text.
            var contactInfoString = contactInfoMethod == ContactInfoVerificationMethod.EMAIL ? LocalizedStrings.EmailAddress : LocalizedStrings.PhoneNumber;
            var message = string.Format(LocalizedStrings.Alert_UnableToVerifyTryLaterContactInfoMessage, contactInfoString);

            return new AlertOptions
            {
                Title = LocalizedStrings.Alert_UnableToVerifyTitle,
                Message = message,
                AlertType = AlertType.ContactInfoVerification,

                PrimaryButtonCallToActionText = LocalizedStrings.Alert_Ok,
                SecondaryButtonCallToActionText = null,

                OnPrimaryButtonCallToAction = () =>
                 {
                     analyticsManager?.Track(CommonActions.GenericOkButton);
                     analyticsManager?.Track(CommonActions.ModalCancel);
                     return Task.CompletedTask;
                 },
                OnSecondaryButtonCallToAction = null,
            };
        }
    }
}
