/*
 * Supplies fixed analytics strings and holds no logic: every member returns a string literal,
 * except one toast map built from LocalizedStrings. The strings sit in four nested groups: event
 * names, feature-flow names, parameter values and parameter identifiers. Callers reach each string
 * through its full path, for example AnalyticsConstantsFile.AnalyticsEvents.OTMP.SuccessPageView.
 * Members written with => are get-only properties that return the same literal on every read.
 * Members written with = are public static fields, which any code can reassign at run time, and
 * every later reader then sees the new value. No member depends on the order of calls.
 */
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Resources
{
    /// <summary>
    /// This class has no members of its own. Several nested names repeat across its four groups
    /// with unrelated contents: OTMP, ContactInfoVerification, HistoricalStatementsList,
    /// DataNotificationsPreferences, ConnectionManager and Activation. A using alias or a qualified
    /// path is needed whenever two of these are in scope.
    /// </summary>
    public static class AnalyticsConstantsFile
    {
    /// <summary>
    /// Every value here starts with the same prefix. Most values then carry a kind segment such as
    /// pageView, modalView, selectAction, toast, error, banner or assetDisplayed. A few values are
    /// duplicated across groups, so two different members can produce the same recorded string.
    /// </summary>
    public static class AnalyticsEvents
    {
        public static class GenericActions
        {
            /// <summary>
            /// The value differs from PastDuePayment.MakePaymentAction's makePastDuePayment, so the
            /// two buttons record different strings.
            /// </summary>
            public static string MakePaymentButtonAction => "melleRiaile_selectAction_button_genericPayment";
        }

        /// <summary>
        /// None of these values names a screen. Two screens that both use ContinueButtonAction
        /// record the identical string, and they can only be told apart by other data sent with it.
        /// </summary>
        public static class CommonActions
        {
            public static string ContinueButtonAction => "melleRiaile_selectAction_button_genericContinue";
            public static string GenericCancelAction => "melleRiaile_selectAction_button_genericCancel";
            public static string GenericGoBackButton => "melleRiaile_selectAction_button_genericGoBack";
            public static string GenericSaveButtonAction => "melleRiaile_selectAction_button_genericSave";
            public static string GenericDeleteButton => "melleRiaile_selectAction_button_genericDelete";
            public static string GenericOkButton => "melleRiaile_selectAction_button_genericOk";
            /// <summary>
            /// This holds the same literal as SwitchPlans.Toasts.ToastCancel. It is also the only
            /// value in this class without the selectAction_button segment. Changing one of the two
            /// alone would split events that now record the same string.
            /// </summary>
            public static string ModalCancel => "melleRiaile_modal_cancel";
            public static string GenericCancelPageAction => "melleRiaile_selectAction_button_genericCancelPage";
            public static string DoneButtonAction => "melleRiaile_selectAction_doneButton";
            public static string TransferButtonAction => "melleRiaile_selectAction_button_genericTransfer";
        }

        /// <summary>
        /// This covers the one-time payment flow. Inside AnalyticsFeatures, AnalyticsValues or
        /// AnalyticsVariables, the bare name OTMP resolves to that class's own OTMP, not to this
        /// one.
        /// </summary>
        public static class OTMP
        {
            public static string SuccessPageView => "melleRiaile_pageView_paymentSuccess";
            public static string FailedPageView => "melleRiaile_pageView_paymentFailed";
            /// <summary>
            /// PendingPageView records paymentStatus. The member whose value contains
            /// paymentPending is OTMPMethodErrorsPhase2.ModalView below.
            /// </summary>
            public static string PendingPageView => "melleRiaile_pageView_paymentStatus";
            public static string SubmittedPageView => "melleRiaile_pageView_paymentSubmitted";
            /// <summary>
            /// Each modal value has a selectAction value sharing its suffix: cancelPayment,
            /// useCardForAutoPay and saveAndMakePayment. The toggle records
            /// useCardForAutoPayToggle, a separate string from the button.
            /// </summary>
            public static string ModalViewCancelPayment => "melleRiaile_modalView_cancelPayment";
            public static string ModalViewUseForAutoPay => "melleRiaile_modalView_useCardForAutoPay";
            public static string CancelPaymentButton => "melleRiaile_selectAction_button_cancelPayment";
            public static string UseCardForAutoPayAction => "melleRiaile_selectAction_button_useCardForAutoPay";
            public static string UseCardForAutoPayToggleAction => "melleRiaile_selectAction_button_useCardForAutoPayToggle";
            public static string ModalViewSaveAndMakePayment => "melleRiaile_modalView_saveAndMakePayment";
            public static string SaveAndMakePaymentAction => "melleRiaile_selectAction_button_saveAndMakePayment";
            /// <summary>
            /// These three modal values carry an extra billing segment, which the other modals in
            /// this class lack.
            /// </summary>
            public static string ModalViewDuplicateCard => "melleRiaile_modalView_billing_duplicateCard";
            public static string ModalViewCardIssue => "melleRiaile_modalView_billing_cardIssue";
            public static string ModalViewNoPaymentDue => "melleRiaile_modalView_billing_noPaymentDue";
            

            /// <summary>
            /// The one-member nested classes give screen-specific paths such as
            /// AnalyticsEvents.OTMP.ManualPaymentAmount.PageView. The member name PageView recurs
            /// in other classes with different values.
            /// </summary>
            public static class ManualPaymentAmount
            {
                public static string PageView => "melleRiaile_pageView_paymentAmount";
            }

            /// <summary>
            /// This is the only value in OTMP containing paymentPending.
            /// </summary>
            public static class OTMPMethodErrorsPhase2
            {
                public static string ModalView => "melleRiaile_modalView_paymentPending";
            }
        }

        public static class ConnectionManager
        {
            public static string WifiAutoConnectPageView => "melleRiaile_pageView_settingsWifiAutoConnect";
            public static string TurnedOffModalView => "melleRiaile_modalView_autoConnectTurnedOff";
            public static string UpdatePermissionModalView => "melleRiaile_modalView_updatePermissions";
            public static string PageSkipAction => "melleRiaile_selectAction_button_skip";
            public static string ViewSettingsAction => "melleRiaile_selectAction_button_viewSettings";
            /// <summary>
            /// This is the only value in this class using the appEvent segment rather than
            /// pageView, modalView or selectAction.
            /// </summary>
            public static string SettingsConfirmationAction => "melleRiaile_appEvent_settingsConfirmation";
            /// <summary>
            /// The on and off actions are separate strings, so recorded data shows the direction of
            /// the change without any extra parameter.
            /// </summary>
            public static string TurnAutoConnectOn => "melleRiaile_selectAction_button_turnOnAutoConnect";
            public static string TurnAutoConnectOff => "melleRiaile_selectAction_button_turnOffAutoConnect";
        }

        public static class PaymentMethodToasts
        {
            /// <summary>
            /// The expression-bodied property builds a new dictionary on every read and re-reads
            /// the four LocalizedStrings keys each time. Keys are localized texts and values are
            /// event strings, so indexing with a text yields its event. Lookup uses the default
            /// ordinal, case-sensitive comparer. A text that is not a key throws
            /// KeyNotFoundException through the indexer, or returns false through TryGetValue. If
            /// two localized strings were equal, the initializer's Add would throw
            /// ArgumentException on that read. A null key would throw ArgumentNullException.
            /// </summary>
            public static Dictionary<string, string> GeneratePaymentMethodToastEventID =>
                            new Dictionary<string, string>()
                            {
                            { LocalizedStrings.Toast_AutoPaymentMethodUpdated,  "melleRiaile_toast_confirmAutoPayPaymentMethodUpdated" },
                            { LocalizedStrings.Toast_AddedPayment,  "melleRiaile_toast_confirmPaymentMethodAdded" },
                            { LocalizedStrings.Toast_DeletedPayment,  "melleRiaile_toast_confirmDeletePaymentMethod"},
                            { LocalizedStrings.Toast_UpdatedPaymentMethod,  "melleRiaile_toast_confirmPaymentMethodUpdated" },
                            };
        }

        public static class DeletePaymentMethod
        {
            /// <summary>
            /// This value names the modal itself; deletion outcomes are recorded by the toast map
            /// above and by AnalyticsValues.OTMP.DeletePaymentMethodOk and DeletePaymentMethodStop.
            /// </summary>
            public static string DeletePaymentMethodModalView => "melleRiaile_modalView_deletePaymentMethod";
        }

        public static class AddPaymentMethod
        {
            public static string AddPaymentMethodButton => "melleRiaile_selectAction_button_addPaymentMethod";
            /// <summary>
            /// This value uses modalView although it sits beside a selectAction button value in the
            /// same class.
            /// </summary>
            public static string UnableToAddPaymentMethod => "melleRiaile_modalView_unableToAddPaymentMethod";
        }

        public static class PaymentMethodDetails
        {
            public static string PaymentMethodDetailsPageView => "melleRiaile_pageView_paymentMethodDetails";
        }

        public static class Settings
        {
            /// <summary>
            /// Their values use the word manage, while the preference screens' own values below use
            /// set, so searches must match each literal as written.
            /// </summary>
            public static string SetDataNotificationButtonAction => "melleRiaile_selectAction_button_manageDataNotification";
            public static string SetManageAccountNotificationButtonAction => "melleRiaile_selectAction_button_manageAccountNotification";
        }

        /// <summary>
        /// Three distinct error values are recorded, so each validation failure is reported
        /// separately. PageView records a modalView string.
        /// </summary>
        public static class EditContactInfo
        {
            public static string PageView => "melleRiaile_modalView_editContactInfo";
            public static string InvalidEmail => "melleRiaile_error_invalidEmailAddress";
            public static string InvalidNumber => "melleRiaile_error_invalidMobileNumber";
            public static string InvalidMobileNumber => "melleRiaile_error_invalidPhoneNumber";
        }

        public static class DataNotificationsPreferences
        {
            /// <summary>
            /// These are declared with =, so they are writable static fields initialised before
            /// first use. Assigning to one changes the value for every later reader in the process.
            /// </summary>
            public static string PageView = "melleRiaile_pageView_setDataNotifications";
            public static string SaveButtonAction = "melleRiaile_selectAction_button_dataNotificationsSave";
        }

        public static class AccountNotificationsPreferences
        {
            public static string PageView = "melleRiaile_pageView_setAccountNotifications";
            public static string SaveButtonAction = "melleRiaile_selectAction_button_accountNotificationsSave";
        }
        /// <summary>
        /// The flow runs from the start button through code entry to the result. Failures are
        /// recorded four ways: an error value, modals for failing to verify, failing to send and
        /// hitting the attempt limit, a not-verified toast, and TryAgainButtonAction. Successful
        /// verification and a sent code use toast values.
        /// </summary>
        public static class ContactInfoVerification
        {

            public static string VerifyContactInfoButtonAction => "melleRiaile_selectAction_button_verifyContactInformation";
            public static string VerifyContactInfoPageView => "melleRiaile_pageView_verifyContactInfo";
            public static string SendVerificationCodeButtonAction => "melleRiaile_selectAction_button_sendVerificationCode";
            public static string EnterCodePageView => "melleRiaile_pageView_enterCode";
            public static string VerifyVerificationCodeButtonAction => "melleRiaile_selectAction_button_verify";
            public static string ResendVerificationCodeButtonAction => "melleRiaile_selectAction_button_resendCode";
            public static string VerificationCodeAuthenticationError => "melleRiaile_error_authenticationError";
            public static string ModalViewUnableToVerifyCode => "melleRiaile_modalView_unableToVerifyCode";
            public static string ModalViewUnableToVerify => "melleRiaile_modalView_unableToVerify";
            public static string TryAgainButtonAction => "melleRiaile_selectAction_button_tryAgain";
            public static string ModalViewMaxNumberOfAttempts => "melleRiaile_modalView_maxNumberOfAttempts";
            public static string ToastVerified => "melleRiaile_toast_verified";
            public static string ToastNotVerified => "melleRiaile_toast_unableToVerify";
            public static string ToastCodeSent => "melleRiaile_toast_verificationCodeSent";
            public static string ModalViewUnableToSendCode => "melleRiaile_modalView_unableToSendCode";
        }

        /// <summary>
        /// SelectStatementAction carries no statement identity in its value. The statement statuses
        /// that share this class name are in AnalyticsValues.HistoricalStatementsList.
        /// </summary>
        public static class HistoricalStatementsList
        {
            public static string PageView => "melleRiaile_pageView_statements";
            public static string SelectStatementAction => "melleRiaile_selectAction_button_viewSelectedStatement";
        }


        public static class PlanSwitchStatments
        {
            public static string PageView => "melleRiaile_pageView_viewPlanSwitch";
            /// <summary>
            /// The value spells out taxesFeesCharges; no other member records it.
            /// </summary>
            public static string ViewTaxesAndFeesAction => "melleRiaile_selectAction_button_viewTaxesFeesCharges";
        }

        public static class PastDuePayment
        {
            public static string MakePaymentAction => "melleRiaile_selectAction_button_makePastDuePayment";
        }
        /// <summary>
        /// This class mixes three selectAction forms: button for ViewSMPPDetailsAction, activity
        /// for ViewDetailWatchAction, and link for the two URL actions.
        /// </summary>
        public static class SMPP
        {
            public static string ViewSMPPDetailsAction => "melleRiaile_selectAction_button_viewSMPPDetails";

            public static string ViewDetailWatchAction => "melleRiaile_selectAction_activity_watchProtectionPlanDetails";

            public static string DetailsPageView => "melleRiaile_pageView_protectionPlan";

            public static string FileOrTrackAClaimUrlAction => "melleRiaile_selectAction_link_fileOrTrackAClaim";
            public static string LearnMoreUrlAction => "melleRiaile_selectAction_link_noProtectionPlan_learnMore";
        }

        public static class BillHistoryStatement
        {
            /// <summary>
            /// This is a writable field like the other = members, unlike the neighbouring get-only
            /// properties.
            /// </summary>
            public static string PageView = "melleRiaile_pageView_billingPastOrderDetails";
        }

        public static class Banner
        {
            /// <summary>
            /// One value serves every banner, so the banner's identity is not part of the string.
            /// </summary>
            public static string GenericBannerDisplay => "melleRiaile_banner_genericBanner";
        }

        public static class Modals
        {


            /// <summary>
            /// Inside SwitchPlans, the bare name Modals resolves to SwitchPlans.Modals. Code there
            /// needs the AnalyticsEvents.Modals path to reach this member.
            /// </summary>
            public static string UnknownErrorModal => "melleRiaile_modalView_genericError";
        }

        public static class OptInSpecialOffers
        {
            public static string SpecialOffersManagePreferencesSelectAction => "melleRiaile_selectAction_button_specialOffersManagePreferences";
            /// <summary>
            /// PageView is a writable field while OptInToggleSwitchAction is a get-only property,
            /// so only PageView can be reassigned.
            /// </summary>
            public static class OptInSpecialOffersSubPage
            {

                public static string OptInToggleSwitchAction => "melleRiaile_selectAction_button_receiveTextMessagesToggle";
                public static string PageView = "melleRiaile_pageView_specialOffers";
            }
        }

        public static class LineDetails
        {
            public static string ViewChangePlanAction => "melleRiaile_selectAction_button_viewChangePlan";
        }

        public static class SwitchPlans
        {
            /// <summary>
            /// This button value is distinct from the cancelDowngradeUpgrade modal and toast values
            /// below, so pressing cancel and showing the cancel-change modal record different
            /// strings.
            /// </summary>
            public static string PlanSwitchCancelAction => "melleRiaile_selectAction_button_cancelSwitchPlan";

            /// <summary>
            /// These values use modalView_activity rather than a toast segment. A search for toast
            /// values finds ContactInfoVerification's toasts but not these.
            /// </summary>
            public static class Toasts
            {
                public static string UpgradePlanToast => "melleRiaile_modalView_activity_upgradePlanToast";

                public static string DowngradePlanToast => "melleRiaile_modalView_activity_downgradePlanToast";

                public static string CancelDowngradeUpgradeToast => "melleRiaile_modalView_activity_cancelDowngradeUpgradePlanToast";

                public static string KeepPlanToast => "melleRiaile_modalView_activity_keepPlanToast";

                /// <summary>
                /// This is the same literal as CommonActions.ModalCancel.
                /// </summary>
                public static string ToastCancel => "melleRiaile_modal_cancel";
            }

            /// <summary>
            /// All four plan modal values use plain modalView. SwitchPlanError additionally carries
            /// the activity segment.
            /// </summary>
            public static class Modals
            {
                public static string UpgradePlan => "melleRiaile_modalView_upgradePlan";
                public static string DowngradePlan => "melleRiaile_modalView_downgradePlan";
                public static string CancelDowngradeAndUpgradePlan => "melleRiaile_modalView_cancelDowngradeUpgradePlan";
                public static string KeepPlan => "melleRiaile_modalView_keepPlan";
                public static string SwitchPlanError => "melleRiaile_modalView_activity_unableToSwitchPlan";

                /// <summary>
                /// Only two button values exist for the modals above, so any modal using
                /// ConfirmSwitchPlanButtonAction records the same confirmSwitch string.
                /// </summary>
                public static class CTA
                {
                    public static string ConfirmSwitchPlanButtonAction => "melleRiaile_selectAction_button_confirmSwitch";
                    public static string ConfirmKeepPlanButtonAction => "melleRiaile_selectAction_button_confirmKeepPlan";
                }
            }
        }
        public static class ApplicationActivity
        {
            /// <summary>
            /// Both values use the applicationActivity segment and name no screen.
            /// </summary>
            public static string WhenAppForegrounded => "melleRiaile_applicationActivity_foregrounded";
            public static string WhenAppBackgrounded => "melleRiaile_applicationActivity_backgrounded";

        }

        public static class SwipeToRefresh
        {
            /// <summary>
            /// This value has neither a button nor a screen segment, unlike most selectAction
            /// values.
            /// </summary>
            public static string SwipeToRefreshAction => "melleRiaile_selectAction_refresh";
        }

        /// <summary>
        /// Strings for order states live in AnalyticsValues.ShippingStates and
        /// AnalyticsValues.OrderStatusStates, and the identifiers orderId, orderStatus and
        /// orderDeliveryDate are in AnalyticsVariables.ShippingStatusVars.
        /// </summary>
        public static class OrderShippingStatus
        {
            public static string ShippingYourOrderPageView => "melleRiaile_pageView_activity_yourOrders";

            /// <summary>
            /// GreetingBanner records an applicationActivity value, not one under the banner
            /// segment used by Banner.GenericBannerDisplay.
            /// </summary>
            public static string GreetingBanner => "melleRiaile_applicationActivity_activity_greetingBanner";

            public static string TrackOrderStatusAction => "melleRiaile_selectAction_activity_trackOrder";

            public static string ShippingDetailsPageView => "melleRiaile_pageView_activity_trackingInfo";

            public static string FedexTrackingAction => "melleRiaile_selectAction_activity_fedExTracking";
        }

        /// <summary>
        /// The values here are shorter than their member names. NoMobileServiceModalView records
        /// notACustomer. GotoNoMobileServiceSupportUrlAction records learnMore with no link
        /// segment, unlike SMPP.LearnMoreUrlAction.
        /// </summary>
        public static class GenericAuthErrorModal
        {
            public static string NoMobileServiceModalView => "melleRiaile_modalView_notACustomer";
            public static string MobileUnAuthorizedModalView => "melleRiaile_modalView_notPrimary";
            public static string GotoNoMobileServiceSupportUrlAction => "melleRiaile_selectAction_learnMore";
            public static string ActivationStatusModalView => "melleRiaile_modalView_loginBlock";
            public static string GotoDownloadMyAlbetoUrlAction => "melleRiaile_selectAction_link_downloadMyAlbeto";
        }

        public static class Watches
        {
            /// <summary>
            /// All three values use the activity segment after their kind.
            /// </summary>
            public static string WatchPageView => "melleRiaile_pageView_activity_watchInfo";
            public static string WatchInfoPagePairedPhoneSelectAction => "melleRiaile_selectAction_activity_pairedPhone";
            public static string WatchEditNickNameSelectAction => "melleRiaile_selectAction_activity_editWatchName";
        }

        /// <summary>
        /// Most values carry an activation segment after the kind. ConfirmDeliveryAction and
        /// ConfirmDeliveryModalView use activity instead.
        /// </summary>
        public static class Activation
        {
            public static string StartActivationAction => "melleRiaile_selectAction_activation_startActivation";
            public static string ReturnToActivationAction => "melleRiaile_selectAction_activation_returnToActivation";
            public static string GetHelpWithActivationAction => "melleRiaile_selectAction_activation_getHelpWithActivation";
            public static string ConfirmDeliveryAction => "melleRiaile_selectAction_activity_confirmDelivery";
            public static string ConfirmDeliveryModalView => "melleRiaile_modalView_activity_confirmDelivery";

            public static string ReadyToActivateModalView => "melleRiaile_modalView_activation_readyToActivate";
            public static string GetANewNumberModalView => "melleRiaile_modalView_activation_getNewNumber";
            public static string ActivateLaterAction => "melleRiaile_selectAction_activation_activateLater";

            public static string ActivateDeviceModalView => "melleRiaile_modalView_activation_activateDevice";
            public static string ContinueWithActivationSelectAction => "melleRiaile_selectAction_activation_continueWithActivation";

            public static string ReadyToActivatePageView => "melleRiaile_pageView_activation_startActivation";
            public static string SimCardInstructionsAction => "melleRiaile_selectAction_activation_simCardInstructions";
            public static string KeepCurrentNumberAction => "melleRiaile_selectAction_activation_keepCurrentNumber";

            /// <summary>
            /// This is the same literal as
            /// ActivationDashboard.PortingActionSheetGetNewNumberAction, so both members record an
            /// identical string.
            /// </summary>
            public static string GetANewNumberAction => "melleRiaile_selectAction_activation_getNewNumber";

            public static string SimCardPageView => "melleRiaile_pageView_activation_simCardInstructions";

            public static string ActivationConfirmNumberPageView => "melleRiaile_pageView_activation_confirmNumber";
            public static string ActivationConfirmNumberAction => "melleRiaile_selectAction_activation_confirmNumber";
            public static string ActivationEditNumberAction => "melleRiaile_selectAction_activation_editNumber";
            public static string ActivationKeepNumberPageView => "melleRiaile_pageView_activation_keepNumber";
            public static string ActivationEligibleToTransferPageView => "melleRiaile_pageView_activation_eligibleToTransfer";
            public static string ActivationUnableToVerifyTransferPageView => "melleRiaile_pageView_activation_unableToVerifyTransfer";
            public static string ActivationTryDifferentNumberAction => "melleRiaile_selectAction_activation_tryDifferentNumber";
            public static string ActivationEditNumberPageView => "melleRiaile_pageView_activation_editNumber";

            public static string UpdateCarrierInfoAction => "melleRiaile_selectAction_activation_updateCarrierInfo";
            /// <summary>
            /// The member name differs from its value's wording: LearnHowToGetTransferPin records
            /// getTransferPin.
            /// </summary>
            public static string LearnHowToGetTransferPin => "melleRiaile_selectAction_activation_getTransferPin";

            /// <summary>
            /// The six result pages are separate page-view values, so each outcome can be counted
            /// on its own.
            /// </summary>
            public static string InProgressScreenPageView => "melleRiaile_pageView_activation_activationInProgress";
            public static string UnableToActivateScreenPageView => "melleRiaile_pageView_activation_unableToActivate";
            public static string UnableToTransferScreenPageView => "melleRiaile_pageView_activation_unableToTransfer";
            public static string VerizonUnableToTransferScreenPageView => "melleRiaile_pageView_activation_verizonUnableToTransfer";
            public static string ActivationCompletePageView => "melleRiaile_pageView_activation_activationComplete";
            public static string ActivationTransferInProgressPageView => "melleRiaile_pageView_activation_transferInProgress";

            /// <summary>
            /// This class mixes pageView, selectAction and assetDisplayed values.
            /// PortingFailureActionSheetCallAction uses a transferFail segment, and
            /// ActivateDeviceAction uses button instead of activation.
            /// </summary>
            public static class ActivationDashboard
            {
                public static string ActivationDashboardPageView => "melleRiaile_pageView_activation_readyToActivate";
                public static string NewNumberSupportCallAction => "melleRiaile_selectAction_activation_call";
                public static string ActivateDeviceAction => "melleRiaile_selectAction_button_activateDevice";
                public static string PortingOverflowMenuAction => "melleRiaile_selectAction_activation_contextMenu";
                public static string PortingActionSheetDisplayed => "melleRiaile_assetDisplayed_activation_actionSheet";
                public static string PortingActionSheetEditCurrentNumberAction => "melleRiaile_selectAction_activation_editYourNumber";
                public static string PortingActionSheetGetNewNumberAction => "melleRiaile_selectAction_activation_getNewNumber";
                public static string PortingFailureActionSheetCallAction => "melleRiaile_selectAction_transferFail_call";
                public static string ActivateOnWebsite => "melleRiaile_selectAction_activation_activateOnWebsite";

                public static string ViewActivationInstructions => "melleRiaile_selectAction_activation_viewActivationInstructions";
                public static string WatchType => "melleRiaile_assetDisplayed_watchType";
            }

            /// <summary>
            /// ConsentCaptureApplicationActivity uses a generic segment, so its value names no
            /// activation step. A class with the same name, ReviewAgreements, under
            /// AnalyticsValues.Activation holds four state values.
            /// </summary>
            public static class ReviewAgreements
            {
                public static string ReviewAgreementsPageView => "melleRiaile_pageView_activation_reviewAgreements";
                public static string ViewAgreementsButtonAction => "melleRiaile_selectAction_activation_viewAgreements";
                public static string ConsentCaptureApplicationActivity => "melleRiaile_applicationActivity_generic_finalConfirm";
            }

            public static class ResiPortForm
            {
                public static string ResiPortFormPageView => "melleRiaile_pageView_activation_transferNumber";
                public static string ResiPortFormFindYourAccountNumberAndPinButtonAction => "melleRiaile_selectAction_activation_accountNumberAndPIN";
                /// <summary>
                /// This is the only value in AnalyticsEvents with no interaction kind between the
                /// prefix and activation.
                /// </summary>
                public static string ResiPortFormBillingAlert => "melleRiaile_activation_transferBillingAlert";
            }

            /// <summary>
            /// The buttons here use the generic button segment. This class's getNewNumber string
            /// therefore differs from Activation.GetANewNumberAction's activation_getNewNumber.
            /// </summary>
            public static class AlbetoVoiceConfirmScreen
            {
                public static string AlbetoVoiceConfirmScreenPageView => "melleRiaile_pageView_activation_confirmTransfer";
                public static string AlbetoVoiceConfirmScreenGetANewNumberButtonAction => "melleRiaile_selectAction_button_getNewNumber";
                public static string AlbetoVoiceConfirmScreenEditNumberButtonAction => "melleRiaile_selectAction_button_editNumber";
            }
        }
    }
    /// <summary>
    /// Two flows have four values each, ending in Start, Abandon, Complete and Failed. The values
    /// within a flow differ only in that last word.
    /// </summary>
    public static class AnalyticsFeatures
    {
        public static class OTMP
        {
            public static string OneTimePaymentFeature => "melleRiaile_feature_oneTimePaymentStart";
            public static string OneTimePaymentAbandon => "melleRiaile_feature_oneTimePaymentAbandon";
            public static string OneTimePaymentComplete => "melleRiaile_feature_oneTimePaymentComplete";
            public static string OneTimePaymentFailed => "melleRiaile_feature_oneTimePaymentFailed";
            public static string ManagePaymentFeatureStart => "melleRiaile_feature_managePaymentMethodStart";
            public static string ManagePaymentFeatureAbandon => "melleRiaile_feature_managePaymentMethodAbandon";
            public static string ManagePaymentFeatureComplete => "melleRiaile_feature_managePaymentMethodComplete";
            public static string ManagePaymentFeatureFailed => "melleRiaile_feature_managePaymentMethodFailed";
        }
    }
    /// <summary>
    /// These strings carry no shared prefix. Several nested classes reuse names from
    /// AnalyticsEvents with unrelated contents.
    /// </summary>
    public static class AnalyticsValues
    {
        public static class OTMP
        {
            /// <summary>
            /// These two use a name-underscore-word form, unlike the camelCase values below. The
            /// value spells HotLined while the member spells Hotlined; default string comparison is
            /// case-sensitive, so match the literal.
            /// </summary>
            public static string EnumPastDue => "BillStatementManualPayment_PastDue";
            public static string EnumHotlined => "BillStatementManualPayment_HotLined";
            public static string BillPay => "billPay";
            public static string OneTimePayment => "oneTimePayment";
            public static string AutoPayManagement => "autoPayManagement";
            /// <summary>
            /// There are four standing values. PastDueStatus equals
            /// HistoricalStatementsList.PastDue, so a recorded pastDue does not show which member
            /// produced it.
            /// </summary>
            public static string HotLinedPastDueStatus = "hotlinedPastDue";
            public static string HotLinedOverDueStatus = "hotlinedOverDue";
            public static string PastDueStatus = "pastDue";
            public static string GoodStandingStatus = "goodStanding";
            /// <summary>
            /// These two contain spaces, a question mark and a dash, unlike the other values in
            /// this class, and differ only in the word after the dash.
            /// </summary>
            public static string DeletePaymentMethodOk = "Delete Payment Method? - OK";
            public static string DeletePaymentMethodStop = "Delete Payment Method? - Stop";
        }
        public static class NextPayment
        {
            public static string MakeNextPayment => "makeNextPayment";
        }
        /// <summary>
        /// AnalyticsVariables.Common.RenderingStatus is a separate member with the same name that
        /// holds currPageViewRenderedStatus. Error records completeWithError.
        /// </summary>
        public static class RenderingStatus
        {
            public static string NoRender => "noRender";
            public static string Complete => "complete";
            public static string Error => "completeWithError";
        }

        /// <summary>
        /// UTD records Unlimited while BTG records its own name, so search recorded data by value,
        /// not by member name.
        /// </summary>
        public static class DataNotificationsPreferences
        {
            public static string BTG => "BTG";
            public static string UTD => "Unlimited";
        }

        public static class HistoricalStatementsList
        {
            public static string Scheduled => "scheduled";
            public static string Paid => "paid";
            public static string PastDue => "pastDue";
        }

        public static class ContactInfoVerification
        {
            /// <summary>
            /// The value ends in a space, a dash and a space, so appending another value reads as a
            /// suffix. For example, Locked + Email gives "locked - email".
            /// </summary>
            public static string Locked => "locked - ";
            public static string MobileNumber => "mobileNumber";
            public static string EmailAddress => "emailAddress";
            public static string TextMessage => "textMessage";
            public static string PhoneCall => "phoneCall";
            /// <summary>
            /// Email and EmailAddress are separate strings, so choosing between them changes what
            /// is recorded.
            /// </summary>
            public static string Email => "email";
            public static string VerifiedEmail => "verifiedEmail";
            public static string VerifiedPhone => "verifyPhoneNumber";
            public static string NotVerifiedEmail => "unableToVerifyEmail";
            public static string NotVerifiedPhone => "unableToVerifyPhoneNumber";
        }

        public static class ConnectionManager
        {
            /// <summary>
            /// Both values are lowercase, and string comparison against them is case-sensitive by
            /// default.
            /// </summary>
            public static string Yes => "yes";
            public static string No => "no";
        }

        public static class IDMRedirect
        {
            public static string visitId = "&visitId=";
        }


        /// <summary>
        /// ShippingStates and OrderStatusStates share five identical values, so a recorded string
        /// does not reveal which class produced it. Only ShippingStates has generic.
        /// </summary>
        public static class ShippingStates
        {
            public static string Generic => "generic";
            public static string OrderProcessed => "orderProcessed";
            public static string OrderShipped => "orderShipped";
            public static string OrdersProcessed => "ordersProcessed";
            public static string OrdersPartiallyShipped => "ordersPartiallyShipped";
            public static string OrdersShipped => "ordersShipped";
        }

        /// <summary>
        /// OrdersPartiallyShipped is a get-only property and the rest are writable fields. Singular
        /// and plural forms such as orderShipped and ordersShipped are different strings.
        /// </summary>
        public static class OrderStatusStates
        {
            public static string OrdersPartiallyShipped => "ordersPartiallyShipped";
            public static string OrderPlaced = "orderPlaced";
            public static string OrderProcessed = "orderProcessed";
            public static string OrdersProcessed = "ordersProcessed";
            public static string OrderShipped = "orderShipped";
            public static string OrdersShipped = "ordersShipped";
            public static string OrderDelivered = "orderDelivered";
            public static string OrdersDelivered = "ordersDelivered";
            public static string OrdersPartiallyDelivered = "ordersPartiallyDelivered";
            public static string ActivationInProgress = "activationInProgress";
            public static string ActivationComplete = "activationComplete";
        }

        public static class OTMPMethodErrors
        {
            /// <summary>
            /// Three distinct values let each of these sources be recorded separately.
            /// </summary>
            public static string PastDueCard => "pastDueCard";
            public static string AlertBanner => "alertBanner";
            public static string PastDueStatement => "pastDueStatement";
        }

        public static class BillingDetails
        {
            /// <summary>
            /// Zip records zipcode. It is the only member here whose value differs from its name
            /// beyond the case of the first letter.
            /// </summary>
            public static string FirstName => "firstName";
            public static string LastName => "lastName";
            public static string StreetAddress => "streetAddress";
            public static string City => "city";
            public static string State => "state";
            public static string Zip => "zipcode";
        }

        public static class Activation
        {
            public static string TrackingInfoPage => "trackingInfoPage";
            public static string ConfirmDeliveryModal => "confirmDeliveryModal";
            /// <summary>
            /// These two values differ only in the with or without prefix.
            /// </summary>
            public static string ActivatedWithMDN => "withMDN";
            public static string ActivatedWithoutMDN => "withoutMDN";

            /// <summary>
            /// The four states end in Viewed, Pending, Completed and Failed, and share everything
            /// before that last word.
            /// </summary>
            public static class ReviewAgreements
            {
                public static string DocuSignExperienceViewed => "docuSignExperienceViewed";
                public static string DocuSignExperiencePending => "docuSignExperiencePending";
                public static string DocuSignExperienceCompleted => "docuSignExperienceCompleted";
                public static string DocuSignExperienceFailed => "docuSignExperienceFailed";
            }
        }
    }

    /// <summary>
    /// Every value here is a camelCase identifier without the event prefix.
    /// </summary>
    public static class AnalyticsVariables
    {
        /// <summary>
        /// This class mixes get-only properties and writable fields. CurrentPageSectionName and
        /// CurrentPageTitle record the shorter currPageSecName and currPageTitle, so match recorded
        /// data by value.
        /// </summary>
        public static class Common
        {
            public static string CurrPageElemStrValue => "currPageElemStrValue";
            public static string CurrentPageSectionName = "currPageSecName";
            /// <summary>
            /// AppShell and Settings hold plain words rather than currPage-style identifiers.
            /// </summary>
            public static string AppShell = "appShell";
            public static string Settings = "settings";
            public static string CurrPageAppSection = "currPageAppSection";
            public static string CurrentPageTitle = "currPageTitle";
            public static string CurrPageElemStdName => "currPageElemStdName";
            public static string AppRefLink = "appRefLink";
            public static string ViewDeviceStatus = "viewDeviceStatus";
            public static string ViewDeviceType = "viewDeviceType";
            public static string OpSettingsUpdates = "opSettingsUpdates";
            public static string RenderingStatus => "currPageViewRenderedStatus";
            public static string PageViewAdditionalInfo => "pageViewAdditionalInfo";
            public static string ModalText => "modalText";
            public static string CurrPageElemSelOptions = "currPageElemSelOptions";
            public static string CurrentPageOrders => "currentPageOrders";
            public static string CurrPageElemUiName = "currPageElemUiName";
            public static string AppErrorMessage => "appErrorMessage";
        }

        public static class OTMP
        {
            /// <summary>
            /// Both are get-only properties, while UseForAutoPayToggleState below is a writable
            /// field.
            /// </summary>
            public static string MsgContext => "msgContext";
            public static string MsgFeatureName => "msgFeatureName";
            /// <summary>
            /// The value opToggleState names no payment feature; it follows the op-prefixed style
            /// of Common.OpSettingsUpdates.
            /// </summary>
            public static string UseForAutoPayToggleState = "opToggleState";
        }

        /// <summary>
        /// These three identifiers have no screen or OTMP prefix, unlike the msg-prefixed ones in
        /// OTMP.
        /// </summary>
        public static class ShippingStatusVars
        {
            public static string OrderId => "orderId";
            public static string OrderStatus => "orderStatus";
            public static string OrderDeliveryDate => "orderDeliveryDate";
        }
    }
}
}
