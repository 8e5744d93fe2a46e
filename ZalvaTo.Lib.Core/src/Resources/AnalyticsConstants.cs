/*
 * Holds fixed strings, plus a few bools, string pairs and one dictionary, in nested static classes
 * grouped by screen or flow: EventNames holds event names, every one starting with melleRiaile_,
 * Variables holds short camelCase keys, and Values holds values sent under those keys. No member
 * does more than return a stored value, except Values.Toasts, which builds a new dictionary from
 * LocalizedStrings on each read. Nothing needs setup or a call order. Properties return the same
 * literal on every read, while the public static fields and the two SignIn arrays are one shared
 * instance for the whole program. Many strings repeat across groups as separate literals, so
 * editing one copy leaves the others unchanged.
 */
namespace ZalvaTo.Lib.Core.Resources
{

    /// <summary>
    /// Nested names such as Api, Billing, SignIn, Activity and Biometrics occur under more than one
    /// of EventNames, Variables and Values. A file that brings two of these groups in with using
    /// static gets an ambiguity error on those names and must qualify them, as in
    /// EventNames.Billing.PageView against Variables.Billing.ElementCount.
    /// </summary>
    public static class AnalyticsConstants
    {

        /// <summary>
        /// Every string here begins with melleRiaile_, and most continue with a kind segment such
        /// as pageView, selectAction, modalView, toast, error or searched before the specific name.
        /// Members written with get blocks and with =&gt; bodies behave the same for callers. The
        /// few static fields and the const members in Support behave differently, as noted on them.
        /// </summary>
        public static class EventNames
        {

            public static class Watches
            {
                public static string PageView { get { return "melleRiaile_pageView_activity_watchInfo"; } }
            }

            public static class AllInTaxes
            {
                public static string PageView { get { return "melleRiaile_pageView_taxesFeesOtherCharges"; } }
            }

            public static class Orders
            {
                public static string PageView { get { return "melleRiaile_pageView_pastOrders"; } }
                public static string OpenPreviousOrderSelectAction { get { return "melleRiaile_selectAction_button_openPrevOrder"; } }

            }

            public static class OrderDetails
            {
                /// <summary>
                /// OrderDetails.PageView sends pageView_orders while Orders.PageView sends
                /// pageView_pastOrders, so class names and strings do not line up one to one. Look
                /// an event up in reports by its string, not by the class that holds it.
                /// </summary>
                public static string PageView { get { return "melleRiaile_pageView_orders"; } }
                public static string ViewTrackingInfoButtonAction { get { return "melleRiaile_selectAction_button_viewTrackingInfo"; } }
            }

            public static class PastDataUsage
            {
                public static string PageView { get { return "melleRiaile_pageView_pastDataUsage"; } }
            }

            public static class Api
            {
                /// <summary>
                /// The success and failure names differ only in their last word. Variables.Api and
                /// Values.Api hold the keys and values named for this group, and
                /// Values.Api.ServiceResults has success, failure and timeout strings named to
                /// match Variables.Api.ServiceResult.
                /// </summary>
                public static string GenericSuccess { get { return "melleRiaile_Generic_API_Call_Success"; } }
                public static string GenericFail { get { return "melleRiaile_Generic_API_Call_Failed"; } }
            }

            public static class Banner
            {
                /// <summary>
                /// Variables.Banner and Values.Banner hold the keys and the one value named for
                /// this group. Variables.Banner.CurrPageElemStdName is the same key string as the
                /// standard-name keys in Variables.Biometrics, Billing, Navigation, Activity and
                /// ChangePlan.
                /// </summary>
                public static string GenericBannerLinkAction => "melleRiaile_selectAction_link_genericLink";
            }

            public static class BillStatement
            {
                public static string PageView { get { return "melleRiaile_pageView_billingCurrentCycle"; } }
                /// <summary>
                /// Because the attribute gives only a message, using this member raises a compiler
                /// warning, not an error. The suggested CommonActions.CloseAction returns
                /// button_genericClose, not button_genericCloseModal, so moving a caller over
                /// changes the string that is sent, and counts then split across the two names.
                /// </summary>
                [System.Obsolete("melleRiaile_selectAction_button_genericCloseModal is deprecated, please use CommonActions.CloseAction")]
                public static string MobileOnlyServiceFeeInfoCloseAction_Deprecated { get { return "melleRiaile_selectAction_button_genericCloseModal"; } }
                /// <summary>
                /// Unlike the properties around it, this is a writable static field that is set
                /// before first use. An assignment anywhere in the program changes the value every
                /// later reader gets.
                /// </summary>
                public static string MobileOnlyChargeHelpModalView = "melleRiaile_modalView_mobileOnly";
            }

            public static class BillHistoryStatement
            {
                public static string PageView { get { return "melleRiaile_pageView_billingPastOrderDetails"; } }
                public static string SelectPreviousBillMobileOnlyChargeHelpAction => "melleRiaile_selectAction_billing_previousBill_mobileOnlyChargeHelp";
                public static string ViewAllInTaxesAndFeesAction => "melleRiaile_selectAction_button_viewTaxesFeesCharges";
        }

            public static class Billing
            {
                public static string PageView { get { return "melleRiaile_pageView_billing"; } }
                public static string SelectCurrentBillAction { get { return "melleRiaile_selectAction_button_viewCurrentCycle"; } }
                public static string SelectStatementsAction { get { return "melleRiaile_selectAction_button_viewStatements"; } }
                public static string SelectOrdersAction { get { return "melleRiaile_selectAction_button_viewOrders"; } }
                public static string SelectManageAutopayAction { get { return "melleRiaile_selectAction_button_manageAutopay"; } }

                /// <summary>
                /// These four actions share the prefix
                /// melleRiaile_selectAction_billing_currentBill_ and differ only in the last
                /// segment, so filtering on that prefix matches all four and no other string in
                /// this file. The view buttons further down use the button_ form instead.
                /// </summary>
                public static string SelectCurrentBillILDCallsAction => "melleRiaile_selectAction_billing_currentBill_ILDCalls";
                public static string SelectCurrentBillIntlRoamCallsAction => "melleRiaile_selectAction_billing_currentBill_IntlRoamCalls";
                public static string SelectCurrentBillIntlRoamTextsAction => "melleRiaile_selectAction_billing_currentBill_IntlRoamTexts";
                public static string SelectCurrentBillIntlRoamDataAction => "melleRiaile_selectAction_billing_currentBill_IntlRoamData";

                /// <summary>
                /// Expand, collapse and auto-collapse are three distinct strings, so an automatic
                /// collapse is not counted as a user collapse. Activity has its own trio of the
                /// same shape, and CommonActions.AutoCollapseAction is a separate generic
                /// autoCollapse string that matches neither trio.
                /// </summary>
                public static string BillingExpandAction => "melleRiaile_selectAction_expandBilling";
                public static string BillingCollapseAction => "melleRiaile_selectAction_collapseBilling";
                public static string BillingAutoCollapseAction => "melleRiaile_selectAction_autoCollapseBilling";

                public static string BillingViewCallsAndTextsAction => "melleRiaile_selectAction_button_viewCallsAndTexts";
                public static string BillingViewILDAction => "melleRiaile_selectAction_button_viewILD";
                /// <summary>
                /// BillingViewIRAction sends button_viewRoaming, while ChargesList.IRPageView sends
                /// pageView_ildRoaming. The IR in the member names appears in neither string, so
                /// search for the roaming words instead.
                /// </summary>
                public static string BillingViewIRAction => "melleRiaile_selectAction_button_viewRoaming";
                public static string BillingViewChargesAction => "melleRiaile_selectAction_button_viewCharges";
            }
            public static class NextPayment
            {
                /// <summary>
                /// NextPayment and PastDuePayment each hold one action. Their strings differ only
                /// in Next versus PastDue, so the two payment buttons stay separate in the data.
                /// </summary>
                public static string MakePaymentAction => "melleRiaile_selectAction_button_makeNextPayment";
            }

            public static class PastDuePayment
            {
                public static string MakePaymentAction => "melleRiaile_selectAction_button_makePastDuePayment";
            }

            public static class GlobalServices
            {
                public static string PageView { get { return "melleRiaile_pageView_internationalServices"; } }
                public static string ClickGlobalServicesPhoneNumberAction => "melleRiaile_selectAction_clickGlobalServicesPhoneNumber";
                public static string SearchCountriesButtonAction => "melleRiaile_selectAction_button_searchCountries";
            }

            public static class BillingStatements
            {
                public static string PageView { get { return "melleRiaile_pageView_statements"; } }
                public static string SelectStatementAction => "melleRiaile_selectAction_button_viewSelectedStatement";
                public static string ExpandTaxesAction => "melleRiaile_selectAction_billing_statement_expandTaxes";

                public static string CollapseTaxesAction => "melleRiaile_selectAction_billing_statement_collapseTaxes";
            }

            public static class BillingManageAutoPay
            {
                public static string PageView { get { return "melleRiaile_pageView_billingManageAutoPay"; } }
                public static string EditPayMethodAction { get { return "melleRiaile_selectAction_link_editPaymentMethod"; } }
                /// <summary>
                /// The modal view name and the two actions after it share the leave-to-edit shape
                /// also used by MaintainencePage and by Activity for adding a line: a modalView
                /// string, a letsGo action for going on, and a cancel action. Each group uses its
                /// own strings for these.
                /// </summary>
                public static string LeaveToEditPayMethodConfirmationModalView => "melleRiaile_modalView_leaveToEditPayMethodConfirmation";
                public static string LetsGoViewPayMethodAction => "melleRiaile_selectAction_billing_letsGoViewPayMethod";
                public static string CancelViewPayMethodAction => "melleRiaile_selectAction_billing_cancelViewPayMethod";
            }

            public static class ChargesList
            {
                public static string ILDPageView => "melleRiaile_pageView_ildCharges";
                public static string IRPageView => "melleRiaile_pageView_ildRoaming";
            }

            public static class ChangePlan
            {
                public static string PageView => "melleRiaile_pageView_changePlan";
                public static string ChangePlanButtonAction => "melleRiaile_selectAction_button_changePlan";
                public static string BTGPolicyChangePlanButtonAction => "melleRiaile_selectAction_button_changePlan5GBPlus";
                /// <summary>
                /// This string is identical to Toasts.ToastConfirmSwitch, so sending either member
                /// produces the same event. Values.Activity.ChangePlan holds the toast, modal,
                /// confirm and cancel values named for each plan outcome.
                /// </summary>
                public static string ConfirmPlanSwitchToastAction => "melleRiaile_toast_confirmSwitch";
                public static string KeepUnlimitedButtonAction => "melleRiaile_selectAction_button_keepUnlimited";
                /// <summary>
                /// There is one modal view string here, while Values.Activity.ChangePlan has three
                /// modal values: switchToBTGModal, keepULMModal and switchToULMModal. The string
                /// alone cannot tell those apart. Variables.ChangePlan.ModalName is the key named
                /// for carrying that detail.
                /// </summary>
                public static string ChangePlanModals => "melleRiaile_modalView_changePlan";
                public static string ConfirmPlanSwitchAction => "melleRiaile_selectAction_button_confirmPlanSwitch";
                public static string PlanSwitchCancelAction => "melleRiaile_selectAction_button_cancelPlanSwitch";
            }

            public static class Navigation
            {
                /// <summary>
                /// Using this member raises a compiler warning. The suggested Navigation.Back sends
                /// button_genericCancel, not button_genericCancelPage, and that string is identical
                /// to CommonActions.CancelAction, so after the switch a back from here and any
                /// generic cancel arrive as the same event.
                /// </summary>
                [System.Obsolete("melleRiaile_selectAction_button_genericCancelPage is deprecated, please use Navigation.Back")]
                public static string Back_Deprecated { get { return "melleRiaile_selectAction_button_genericCancelPage"; } }
                public static string Back { get { return "melleRiaile_selectAction_button_genericCancel"; } }
                public static string Done { get { return "melleRiaile_selectAction_doneButton"; } }
            }

            /// <summary>
            /// The three page classes inside sit one level deeper than most groups, so callers
            /// write paths such as PageLoadError.UnableToLoadPage.PageView.
            /// </summary>
            public static class PageLoadError
            {
                public static class UnableToLoadPage
                {
                    public static string PageView => "melleRiaile_pageView_unableToLoad";
                }

                public static class MaintainencePage
                {
                    /// <summary>
                    /// This PageView is a writable static field, unlike the =&gt; properties beside
                    /// it. The keys named for this page live under Variables.MaintenancePage, which
                    /// is spelled differently from this class, so search for both spellings.
                    /// </summary>
                    public static string PageView = "melleRiaile_pageView_fullPageMaintenance";
                    public static string MaintenanceLinkAction => "melleRiaile_selectAction_exitToMelleRiaile";
                    /// <summary>
                    /// The modal view, LeaveMelleRiaileToMaintenanceLetsGo and the cancel below are
                    /// the three strings for this leave prompt. The letsGo string carries a
                    /// support_ segment even though the group sits under PageLoadError.
                    /// </summary>
                    public static string LeaveMelleRiaileToMaintenaneceModal => "melleRiaile_modalView_leaveMelleRiaileToMelleRiaile";
                    public static string LeaveMelleRiaileToMaintenanceLetsGo => "melleRiaile_selectAction_support_letsGoViewArticle";
                    /// <summary>
                    /// CaptchRequiredModal.LeaveMelleRiaileToCaptchaCancel uses the same string, so
                    /// cancelling either leave-app modal is reported the same way.
                    /// </summary>
                    public static string LeaveMelleRiaileToMaintenanceCancel => "melleRiaile_selectAction_cancel";
                }
                public static class InfoUnAvailablePage
                {
                    public static string PageView => "melleRiaile_pageView_infoUnavailable";
                }
            }

            /// <summary>
            /// SupportOverview, SupportCategory and SupportSubCategory each hold only a page view.
            /// The link actions named for support pages are in Support near the end of EventNames,
            /// and Variables.SupportOverview and Variables.SupportSubCategory hold keys named for
            /// these pages.
            /// </summary>
            public static class SupportOverview
            {
                public static string PageView { get { return "melleRiaile_pageView_support"; } }
                }

            public static class SupportCategory
            {
                public static string PageView { get { return "melleRiaile_pageView_categories"; } }
                }

            public static class SupportSubCategory
            {
                public static string PageView { get { return "melleRiaile_pageView_subcategories"; } }
                }

            public static class SupportSearch
            {
                /// <summary>
                /// Start and stop are separate names. SearchStopAction is the same string as
                /// CountrySearch.SearchClosed, so closing either search sends the same event.
                /// SearchResults and SearchNoResults differ only by the _noResults suffix.
                /// </summary>
                public static string SearchStartAction { get { return "melleRiaile_selectAction_search_searchStarted"; } }
                public static string SearchStopAction => "melleRiaile_searchClosed";
                public static string SearchResults { get { return "melleRiaile_searched_predictive"; } }
                public static string SearchNoResults { get { return "melleRiaile_searched_predictive_noResults"; } }

                public static string ShareFeedbackAction => "melleRiaile_selectAction_button_shareFeedback";
                /// <summary>
                /// This string equals CommonActions.CloseAction, so in the data it looks like any
                /// other generic close.
                /// </summary>
                public static string CancelWithOutSearch => "melleRiaile_selectAction_button_genericClose";
            }

            public static class DeepLink
            {
                public static class Selrania
                {
                    /// <summary>
                    /// The member name spells it "Asaap" while its neighbours use "Selrania". Keep
                    /// each spelling as it stands, because callers use these exact member names.
                    /// </summary>
                    public static string AsaapLaunchStartAction => "melleRiaile_selectAction_support_launchChat";
                    /// <summary>
                    /// This start event and SelraniaDeepLinkStopAction below are a pair. The outcome
                    /// goes with them through Variables.DeepLink.Selrania.OpSuccess, and its values
                    /// come from Values.DeepLink.Selrania.
                    /// </summary>
                    public static string SelraniaDeepLinkStartAction => "melleRiaile_deeplinkStart";
                    public static string SelraniaDeepLinkStopAction => "melleRiaile_deeplinkStop";
                }
            }

            public static class ShareFeedback
            {
                public static string PageView { get { return "melleRiaile_pageView_feedback"; } }
                /// <summary>
                /// This and Csat.CsatSendFeedbackAction both use the userFeedback_ segment but end
                /// in different words. Variables.ShareFeedback and Variables.Csat use the same key
                /// strings, opUserFeedback and opUserCat, for the feedback text and its category.
                /// </summary>
                public static string SubmitFeedbackAction => "melleRiaile_userFeedback_submitFeedback";
                public static string ModalThanksFeedback => "melleRiaile_modalView_thanksForYourFeedback";
                public static string EnjoyingTheAppModalView => "melleRiaile_modalView_areYouEnjoyingTheApp";

            }

            public static class Settings
            {
                public static class Home
                {
                    public static string PageView => "melleRiaile_pageView_settings";
                    public static string EditContactInfoButtonAction => "melleRiaile_selectAction_button_editContactInfo";
                    public static string SetDataNotificationButtonAction => "melleRiaile_selectAction_button_dataNotification";
                    public static string SetConnectionManagerButtonAction => "melleRiaile_selectAction_button_manageAutoConnect";
                    public static string LogoutAction => "melleRiaile_selectAction_button_signOut";
                    /// <summary>
                    /// Settings.Home and TermsAndConditions both have members named
                    /// ViewTermsandConditionsAction and ViewPrivacyPolicyAction, but the strings
                    /// differ (button_TandC and button_privacyPolicy here,
                    /// link_viewTermsAndConditions and link_viewPrivacyPolicy there). The group a
                    /// caller qualifies with decides which event is sent.
                    /// </summary>
                    public static string ViewTermsandConditionsAction => "melleRiaile_selectAction_button_TandC";
                    public static string ViewPrivacyPolicyAction => "melleRiaile_selectAction_button_privacyPolicy";
                    public static string BiometricsButtonAction => "melleRiaile_selectAction_button_manageSignInPreferences";
                }

                public static class DataNotification
                {
                    public static string PageView => "melleRiaile_pageView_setDataNotifications";
                    /// <summary>
                    /// Variables.Settings holds opToggleState, the same key string as
                    /// Variables.SignIn.SaveCredentialsState and
                    /// Variables.ShowOrHidePassword.ToggleState. Toggle states from these screens
                    /// therefore share one key.
                    /// </summary>
                    public static string DataNotificationToggleAction => "melleRiaile_selectAction_button_dataNotificationToggle";
                    public static string DataNotificationSelectThreshold => "melleRiaile_selectAction_button_selectDataNotificationValue";
                }
                public static class ConnectionManager
                {
                    public static string ConnectionManagerToggleAction => "melleRiaile_selectAction_button_manageAutoConnectToggle";
                }
            }

            public static class Activity
            {
                public static string PageView { get { return "melleRiaile_pageView_activity"; } }
                public static string SelectViewLineAction { get { return "melleRiaile_selectAction_button_viewLine"; } }
                /// <summary>
                /// SelectViewLineWatchAction and ViewWatchInfo further down return the same string,
                /// so either member sends the same event.
                /// </summary>
                public static string SelectViewLineWatchAction => "melleRiaile_selectAction_activity_viewWatchInfo";
                public static string SelectAddLineLinkAction { get { return "melleRiaile_selectAction_link_addALine"; } }
                public static string ActivityExpandAction => "melleRiaile_selectAction_expandActivity";
                public static string ActivityCollapseAction => "melleRiaile_selectAction_collapseActivity";
                public static string ActivityAutoCollapseAction => "melleRiaile_selectAction_autoCollapseActivity";
                /// <summary>
                /// EditLineNameAction is the button on this screen. The page view, cancel and save
                /// for the line name editor are in EditLineName, whose strings carry an
                /// accountActivity_ segment instead of activity_.
                /// </summary>
                public static string EditLineNameAction => "melleRiaile_selectAction_button_editLineName";
                public static string EditWatchNameAction => "melleRiaile_selectAction_activity_editWatchName";
                public static string ClickCallUsPhoneNumberAction => "melleRiaile_selectAction_clickCallUsPhoneNumber";
                public static string ClickGetHelpWithAccessibility => "melleRiaile_selectAction_link_exploreAccessability";
                public static string LetsGoAddLineAction => "melleRiaile_selectAction_letsGoAddLine";
                public static string LeaveToAddLineConfirmationModalView => "melleRiaile_modalView_leaveToAddLineConfirmation";
                public static string SMBClickCallUsPhoneNumberAction => "melleRiaile_selectAction_link_addALinePhoneNumber";
                public static string ClickPairedPhone => "melleRiaile_selectAction_activity_pairedPhone";
                public static string ViewWatchInfo => "melleRiaile_selectAction_activity_viewWatchInfo";

            }

            public static class EditLineName
            {
                public static string CancelEditLineName => "melleRiaile_selectAction_accountActivity_cancelEditLineName";
                public static string SaveEditLineName => "melleRiaile_selectAction_accountActivity_saveEditLineName";
                public static string PageView => "melleRiaile_pageView_accountActivity_editLineName";
            }

            public static class RecordLog
            {
                public static string PageView => "melleRiaile_pageView_logs";
                /// <summary>
                /// The two filter actions are named for calls, texts and data. Values.RecordLog
                /// supplies those choices capitalized as Calls, Texts and Data, and
                /// Variables.RecordLog.CurrAppliedFilters is the key named for the applied filter.
                /// </summary>
                public static string SelectBillCallsTextsDataNavPagePrimaryAction => "melleRiaile_selectAction_logFilter";
                public static string SelectBillsCallsTextDataChooseTypeAction => "melleRiaile_selectAction_changeLogFilter";
}

            public static class PlanDetails
            {
                public static string PageView => "melleRiaile_pageView_planDetails";
                public static string LearnMorePlanDetailsAction => "melleRiaile_selectAction_link_detailsLearnMore";
                public static string ViewDisclosuresAction => "melleRiaile_selectAction_link_viewDisclosures";
            }

            public static class LineDetails
            {
                public static string PageView => "melleRiaile_pageView_lineInfo";
                public static string ViewPlanDetailsAction => "melleRiaile_selectAction_button_viewPlanDetails";
                public static string ViewChangePlanAction => "melleRiaile_selectAction_button_viewChangePlan";
                public static string ViewPastDataUsageAction => "melleRiaile_selectAction_button_viewPastUsage";
                public static string ViewInternationalServicesAction => "melleRiaile_selectAction_button_exploreInternationalServices";
                public static string ViewPromotionalDetailsAction => "melleRiaile_selectAction_button_viewPromoDetails";
            }

            public static class PromotionalDetials
            {
                public static string PageView => "melleRiaile_pageView_promoDetails";
            }

            public static class NativeFooter
            {
                public static string SelectFooterNavigationElement => "melleRiaile_footerNavigation_select";
            }

            public static class SignIn
            {
                public static string PageView => "melleRiaile_pageView_unauthHome";
                public static string CreateUsernameAction => "melleRiaile_selectAction_link_createUsername";
                public static string ForgotCredsAction => "melleRiaile_selectAction_link_forgotUserNameOrPassword";
                public static string LoginAction => "melleRiaile_selectAction_login";
                /// <summary>
                /// Manual sign-in has three names under login_manual: start, success and failure,
                /// each a separate event. Biometric sign-in has only the tap action and an error_
                /// name here. Values.SignIn.UnknownErrorCode is the UNKNOWN_ERROR value named to go
                /// with Variables.SignIn.ErrorCode.
                /// </summary>
                public static string LoginStart => "melleRiaile_login_manualStart";
                public static string LoginSuccess => "melleRiaile_login_manualSuccess";
                public static string LoginFailure => "melleRiaile_login_manualFailure";
                public static string SaveCredentialsState => "melleRiaile_selectAction_savedCredentialsToggle";
                public static string SignInWithBiometricsAction => "melleRiaile_selectAction_signInWithBiometrics";
                public static string SignInBiometricsFailAction => "melleRiaile_error_failedBiometric";

            }

            public static class Biometrics
            {
                public static string PageView => "melleRiaile_pageView_biometricSetUp";
                /// <summary>
                /// Despite the member name, this string is the generic notification modal view, not
                /// one specific to biometrics.
                /// </summary>
                public static string BiometricsChangeAlertModalView => "melleRiaile_modalView_genericNotification";
                public static string UseBiometricsButtonAction => "melleRiaile_selectAction_button_useBiometric";
                public static string BiometricsDontAskButtonAction => "melleRiaile_selectAction_button_dontAskAgain";
                public static string AddBiometricsToDeviceModalView => "melleRiaile_modalView_addBiometricsToDevice";
                public static string NotNowButtonAction => "melleRiaile_selectAction_button_notNow";
                public static string OpenSettingsButtonAction => "melleRiaile_selectAction_button_openSettings";
                /// <summary>
                /// Biometrics.YoureAllSetPageView and BiometricsDisablePage.YoureAllSetPageView are
                /// the same string, so that page view alone does not show whether biometrics were
                /// set up or turned off. Values.Biometrics has separate setup, disable and turn-off
                /// values, face and touch, for that distinction.
                /// </summary>
                public static string YoureAllSetPageView => "melleRiaile_pageView_youreAllSet";
            }
            public static class BiometricsDisablePage
            {
                public static string PageView => "melleRiaile_pageView_disableBiometrics";
                public static string TurnOffBiometricsButtonAction => "melleRiaile_selectAction_button_turnOffBiometrics";
                public static string YoureAllSetPageView => "melleRiaile_pageView_youreAllSet";
            }

            public static class CaptchRequiredModal
            {
                /// <summary>
                /// The member name has no ModalView suffix, but the string is a modalView event.
                /// </summary>
                public static string LeaveMelleRiaileToCaptcha => "melleRiaile_modalView_leaveMelleRiaileToCaptcha";
                /// <summary>
                /// This is a generic continue event, not one just for captcha. Only its place in
                /// the flow after LeaveMelleRiaileToCaptcha ties it to this modal.
                /// </summary>
                public static string LeaveMelleRiaileToCaptchaContinue => "melleRiaile_selectAction_continueButton";
                public static string LeaveMelleRiaileToCaptchaCancel => "melleRiaile_selectAction_cancel";
            }

            public static class CPNI
            {
                public static string PageView => "melleRiaile_pageView_signInCPNI";
                public static string CPNILearnMoreClickAction => "melleRiaile_selectAction_link_imeiLearnMore";
                public static string CPNIVerifyButtonAction => "melleRiaile_selectAction_verifyIMEI";
                public static string CPNIErrorInvalidIMEI => "melleRiaile_error_cpniInvalidIMEI";
            }

            #region Common Events Across Entire Application
            /// <summary>
            /// Generic names shared across screens. Several equal strings in screen groups:
            /// CancelAction equals Navigation.Back, and CloseAction equals
            /// SupportSearch.CancelWithOutSearch.
            /// </summary>
            public static class CommonActions
            {
                public static string Clear { get { return "melleRiaile_selectAction_clearField"; } }
                public static string SessionExpired { get { return "melleRiaile_logoutAppForced"; } }
                public static string LoggedOutLoginDialogOKButtonClickAction => "melleRiaile_selectAction_loggedOut_login";
                /// <summary>
                /// ModalCancel (modal_cancel), CancelAction (button_genericCancel) and
                /// ButtonBackAction (button_back) are three different strings. Which one a caller
                /// picks decides the event a cancel or back is counted under.
                /// </summary>
                public static string ModalCancel => "melleRiaile_modal_cancel";
                public static string AutoCollapseAction => "melleRiaile_selectAction_autoCollapse";
                public static string OKAction => "melleRiaile_selectAction_button_genericOk";
                /// <summary>
                /// Using this member raises a compiler warning. MakeOneTimeDevicePayment has a
                /// deprecated member with the same genericContinuePage string. Both messages point
                /// to ContinueButtonAction, which sends button_genericContinue, so moving either
                /// caller changes the string that is sent.
                /// </summary>
                [System.Obsolete("melleRiaile_selectAction_button_genericContinuePage is deprecated, please use CommonActions.ContinueButtonAction")]
                public static string ContinueButtonAction_Deprecated  => "melleRiaile_selectAction_button_genericContinuePage";
                public static string ContinueButtonAction => "melleRiaile_selectAction_button_genericContinue";
                public static string SaveButtonAction => "melleRiaile_selectAction_button_genericSave";
                public static string CancelAction => "melleRiaile_selectAction_button_genericCancel";
                public static string YesAction => "melleRiaile_selectAction_button_genericYes";
                public static string NoAction => "melleRiaile_selectAction_button_genericNo";
                public static string CloseAction => "melleRiaile_selectAction_button_genericClose";

                /// <summary>
                /// Variables.Common.AppErrorMessage and AppClientErrorCode are the keys named for
                /// error details. The appErrorMessage string is also the key in
                /// Variables.Biometrics and Variables.MakeOneTimeDevicePayment.
                /// </summary>
                public static string ApplicationError => "melleRiaile_error_captureApplicationError";
                public static string ButtonBackAction => "melleRiaile_selectAction_button_back";
            }

            public static class UpdateRequired
            {
                public static string PageView => "melleRiaile_pageView_updateRequiredError";
                public static string GotoAppOrPlayStoreAction => "melleRiaile_selectAction_goToAppOrPlayStore";
            }

            public static class GenericAuthErrorModal
            {
                public static string NoMobileServiceModalView => "melleRiaile_modalView_notACustomer";
                public static string MobileUnAuthorizedModalView => "melleRiaile_modalView_notPrimary";
                /// <summary>
                /// This sends selectAction_learnMore, which matches neither EarlyUpgrade learn-more
                /// string (button_learnMore and link_learnMore).
                /// </summary>
                public static string GotoNoMobileServiceSupportUrlAction => "melleRiaile_selectAction_learnMore";
                public static string ActivationStatusModalView => "melleRiaile_modalView_loginBlock";
            }

            public static class TermsAndConditions
            {
                public static string PageView => "melleRiaile_pageView_termsAndConditions";
                public static string ViewTermsandConditionsAction => "melleRiaile_selectAction_link_viewTermsAndConditions";
                public static string ViewPrivacyPolicyAction => "melleRiaile_selectAction_link_viewPrivacyPolicy";
                public static string AcceptTermsConditionsPolicyAction => "melleRiaile_selectAction_button_accept";
            }

            public static class CaliforniaPolicyLinks
            {
                public static string ViewCcpaPolicyAction => "melleRiaile_selectAction_link_CCPIRights";
                public static string ViewCcpaDoNotSellAction => "melleRiaile_selectAction_link_CCPIDoNotSellPI";
            }

            public static class Error
            {           
                public static class Error401
                {
                    public static string PageView => "melleRiaile_pageView_error401";
                }
                public static class ErrorGeneric
                {
                    public static string PageView => "melleRiaile_pageView_genericError";
                }
            }

            #endregion

            #region Roaming/Rate Pages
            public static class RoamingRatesSingleCountryPage
            {
                /// <summary>
                /// This is a writable static field rather than a property. Whatever the member name
                /// suggests, the string is a pageView event.
                /// </summary>
                public static string ActiveRatesCountry = "melleRiaile_pageView_ratePageILDRoaming";
            }

            public static class CountrySearch
            {
                public static string PageView => "melleRiaile_pageView_searchRates";
                /// <summary>
                /// CountrySearch mirrors SupportSearch. SearchClosed is the same string as
                /// SupportSearch.SearchStopAction, and Variables.CountrySearch uses the same key
                /// strings as Variables.SupportSearch for text, results, id, idType, facet, name
                /// and response time.
                /// </summary>
                public static string SearchResults => "melleRiaile_searched_country";
                public static string SearchNoResults => "melleRiaile_searched_countryNoResults";
                public static string SelectSearchCountryAction => "melleRiaile_selectAction_button_selectSearchedCountry";
                public static string SearchClosed => "melleRiaile_searchClosed";
            }
            #endregion
                        
            public static class EarlyUpgrade
            {
                public static string PageView => "melleRiaile_pageView_deviceUpgradeEligible";
                /// <summary>
                /// The button and link learn-more actions are separate strings. ShopDevices here
                /// equals Byod.ShopDevices, so device shopping from either group sends one event.
                /// </summary>
                public static string LearnMoreNavigationAction => "melleRiaile_selectAction_button_learnMore";
                public static string LearnMoreLinkAction => "melleRiaile_selectAction_link_learnMore";
                public static string FindAStoreAction => "melleRiaile_selectAction_link_findAStore";
                public static string FileClaimAction => "melleRiaile_selectAction_link_fileAClaim";
                public static string ShopDevices => "melleRiaile_selectAction_link_shopDevices";
            }

            public static class Byod
            {
                public static string ShopDevices => "melleRiaile_selectAction_link_shopDevices";
            }

            public static class ShowOrHidePassword
            {
                public static string ShowOrHidePasswordToggleAction => "melleRiaile_selectAction_passwordShowHideToggle";
            }

            public static class MakeOneTimeDevicePayment
            {
                public static string PageView => "melleRiaile_pageView_makeAdditionalPayments";
                public static string MakeOneTimeDevicePaymentButtonAction => "melleRiaile_selectAction_button_makeAdditionalPayment";
                /// <summary>
                /// Using this member raises a compiler warning. Its string equals
                /// CommonActions.ContinueButtonAction_Deprecated, and the suggested replacement
                /// sends the generic genericContinue string, which names no page.
                /// </summary>
                [System.Obsolete("melleRiaile_selectAction_button_genericContinuePage is deprecated, please use CommonActions.ContinueButtonAction")]
                public static string MakeAdditionalPaymentContinueButtonAction_Deprecated => "melleRiaile_selectAction_button_genericContinuePage";
                public static string MakeAdditionalInvalidPaymentError => "melleRiaile_error_invalidPaymentAmount";
            }

            public static class MakeAdditionalReviewPayment
            {
                /// <summary>
                /// This PageView is the same string as OTMPFlow.ReviewPayment.PageView, so review
                /// page views from both groups arrive as one event.
                /// </summary>
                public static string PageView { get { return "melleRiaile_pageView_reviewPayment"; } }
                public static string ConfirmPaymentButtonAction => "melleRiaile_selectAction_button_confirmPayment";
                /// <summary>
                /// The value has two underscores in a row after modalView. Match it exactly as
                /// written when filtering.
                /// </summary>
                public static string MakeAdditionalPaymentModalView => "melleRiaile_modalView__paymentProcessing";
            }

            public static class Toasts
            {
                /// <summary>
                /// A writable static field whose string equals
                /// EventNames.ChangePlan.ConfirmPlanSwitchToastAction, so both members send the
                /// same toast event.
                /// </summary>
                public static string ToastConfirmSwitch = "melleRiaile_toast_confirmSwitch";
            }

            public static class Csat
            {
                public static string PageView => "melleRiaile_pageView_experienceFeedback";
                public static string CsatSendFeedbackAction => "melleRiaile_userFeedback_sendFeedback";
            }

            public static class EditPaymentMethod
            {
                public static string PageView => "melleRiaile_pageView_editPaymentMethod";
                public static string EditPaymentMethodDetailsAction => "melleRiaile_selectAction_button_editPaymentMethodDetails";
                public static string UseCardForAutoPayAction => "melleRiaile_selectAction_button_useCardForAutoPay";
                public static string DeletePaymentMethodAction => "melleRiaile_selectAction_button_deletePaymentMethod";
            }

            public static class OTMPFlow
            {
                /// <summary>
                /// This nested CommonActions hides EventNames.CommonActions for code inside
                /// OTMPFlow. There, an unqualified CommonActions.OKAction does not compile, and the
                /// outer group must be reached as EventNames.CommonActions.
                /// </summary>
                public static class CommonActions
                {
                    public static string MakePaymentButtonAction => "melleRiaile_selectAction_button_makePayment";

                }

                public static class SelectPaymentMethod
                {
                    public static string PageView => "melleRiaile_pageView_paymentMethod";
                    public static string ManagePaymentMethod => "melleRiaile_selectAction_button_managePaymentMethod";

                }

                public static class ManagePaymentMethod
                {
                    /// <summary>
                    /// Both members of this class are writable static fields, not properties.
                    /// </summary>
                    public static string PageView = "melleRiaile_pageView_managePaymentMethods";
                    /// <summary>
                    /// SelectPaymentMethod.ManagePaymentMethod and
                    /// ManagePaymentMethod.SelectPaymentMethod are actions named after the sibling
                    /// classes. Inside ManagePaymentMethod, the simple name SelectPaymentMethod
                    /// finds this field before the class, so code there that needs the class must
                    /// write OTMPFlow.SelectPaymentMethod.
                    /// </summary>
                    public static string SelectPaymentMethod = "melleRiaile_selectAction_button_selectPaymentMethod";
                }

                public static class ReviewPayment
                {
                    public static string PageView => "melleRiaile_pageView_reviewPayment";

                }
            }

            public static class Support
            {
                /// <summary>
                /// These two are const, unlike everything else here. They can appear in switch case
                /// labels and attribute arguments, and their text is copied into calling assemblies
                /// when those are compiled, so after a change to them other assemblies send the old
                /// text until they are rebuilt.
                /// </summary>
                public const string SelectArticleAction = "melleRiaile_selectAction_link_externalSupportLink";
                public const string SelectCategoryOrSubcategoryAction = "melleRiaile_selectAction_link_internalSupportLink";
            }
        }
        /// <summary>
        /// Keys here are plain camelCase strings with no melleRiaile_ prefix. Many are the same
        /// literal repeated across groups: currPageElemItemCnt and currPageElemIndex each appear in
        /// six groups, currPageElemUiName in seven and currPageElemStdName in six. Each copy is
        /// separate, so changing one group's copy makes only that group send a different key.
        /// </summary>
        public static class Variables
        {
            /// <summary>
            /// Sits directly under Variables, not in a group. Values.RenderingStatus holds the
            /// three values named for it: noRender, complete and completeWithError.
            /// </summary>
            public static string RenderingStatus => "currPageViewRenderedStatus";
            public static class Api
            {
                public static string QueryParameters => "appApiQueryParameters";
                public static string ResponseText => "appApiResponseText";
                /// <summary>
                /// DeepLink.Selrania.OpSuccess shares this key, so API success and deep link success
                /// land in the same parameter.
                /// </summary>
                public static string IsSuccessful => "opSuccess";
                public static string ResponseCode => "appApiResponseCode";
                public static string ServiceResult => "appApiServiceResult";
                public static string ResponseTimeMs => "appApiResponseTimeMs";
                public static string Host => "appApiHost";
                public static string Path => "appApiPath";
                public static string HttpVerb => "appApiHttpVerb";
                /// <summary>
                /// The member name and the key differ, so reports show this value under
                /// appTraceId-style text, namely appApiTraceId, not under anything named
                /// TxnIdProperties.
                /// </summary>
                public static string TxnIdProperties => "appApiTraceId";

            }

            public static class Banner
            {
                public static string CurrPageElemStrValue => "currPageElemStrValue";
                public static string CurrPageElemStdName => "currPageElemStdName";
            }
            
            public static class Biometrics
            {
                public static string CurrPageName => "currPageName";
                /// <summary>
                /// Two different standard-name keys exist here: CurrPageElemStdName sends
                /// currPageElemStdName, and ElementStandardizedName sends elementStandardizedName.
                /// Which one a caller uses decides where the value lands.
                /// </summary>
                public static string CurrPageElemStdName => "currPageElemStdName";
                public static string ElementStandardizedName => "elementStandardizedName";
                public static string AppErrorMessage => "appErrorMessage";
                public static string ModalText => "modalText";
                public static string OpType => "opType";
                public static string PageViewAdditionalInfo => "pageViewAdditionalInfo";            
            }

            public static class CaptchaModal
            {
                /// <summary>
                /// CaptchaUrl sends currPageElemUrl, the same key as
                /// Variables.SupportOverview.ArticleUrl.
                /// </summary>
                public static string CaptchaUrl => "currPageElemUrl";
            }

            public static class PageSection
            {
                /// <summary>
                /// A writable static field. No other key in this file uses the currPageSecName
                /// string.
                /// </summary>
                public static string CurrentPageSectionName = "currPageSecName";
            }

            public static class MakeOneTimeDevicePayment
            {
                public static string AppErrorMessage => "appErrorMessage";
            }

            public static class Billing
            {
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
                public static string ElementName => "currPageElemUiName";
                public static string CurrentPageElementStandardName => "currPageElemStdName";

                /// <summary>
                /// From StartDate down, these are writable fields, unlike the four properties
                /// above. StartDate and EndDate are the same key strings as in Variables.RecordLog,
                /// and PaymentMethod and Vendor share their names with the
                /// Values.Billing.PaymentMethod and Values.Billing.Vendor groups.
                /// </summary>
                public static string StartDate = "billStartDate";
                public static string EndDate = "billEndDate";
                public static string Progress = "billProgress";
                public static string DueDate = "billDueDate";
                public static string RecentCharges = "recentCharges";
                public static string PaymentMethod = "currPagePmtMethod";
                public static string Vendor = "ccVendor";
            }

            public static class BillStatement
            {
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
            }

            public static class RecordLog
            {
                public static string StartDate = "billStartDate";
                public static string EndDate = "billEndDate";
                public static string ElementName = "currPageElemUiName";
                public static string CurrAppliedFilters = "currPageAppliedFilters";
            }
            
            public static class Navigation
            {
                public static string CurrentPageElementStandardName => "currPageElemStdName";
            }

            public static class BillingStatements
            {
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
            }

            public static class MaintenancePage
            {
                /// <summary>
                /// This group mixes one key with values. CurrentPageAppSection is the key
                /// currPageAppSection. The appShell, activity, billing, support and settings
                /// strings are section values, and the last four equal the Values.Navigation tab
                /// strings. The last member is the pageViewAdditionalInfo key string also used in
                /// Variables.Biometrics, SignIn, Watches and EarlyUpgrade.
                /// </summary>
                public static string CurrentPageAppSection = "currPageAppSection";
                public static string CurrentPageAppSection_genericAppShell = "appShell";
                public static string CurrentPageAppSection_activity = "activity";
                public static string CurrentPageAppSection_billing = "billing";
                public static string CurrentPageAppSection_support = "support";
                public static string CurrentPageAppSection_settings = "settings";
                public static string CurrentPageAppSection_PageViewAdditionalInfo = "pageViewAdditionalInfo";
        }

            public static class SupportSearch
            {
                public static string Id => "searchId";
                public static string SearchCriteria => "searchText";
                public static string Results => "searchResults";
                public static string ResponseTimeInMs => "searchResultsMs";
                public static string ArticleId => "id";
                public static string ArticleIdType => "idType";
                public static string ArticleFacet => "facet";
                public static string ArticleUrl => "url";
                public static string ArticleName => "name";
            }

            public static class SupportOverview
            {
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
                public static string ElementName => "currPageElemUiName";
                public static string ArticleUrl => "currPageElemUrl";
            }

            public static class SupportSubCategory
            {
                public static string ElementName => "currPageElemUiName";
            }

            public static class DeepLink
            {
                public static class Selrania
                {
                    public static string InstanceLink => "instanceLink";
                    public static string OpSuccess => "opSuccess";
                }
            }
            
            public static class Activity
            {
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
                public static string ElementName => "currPageElemUiName";
                public static string CurrentPageElementStandardName => "currPageElemStdName";
            }
            
            public static class SignIn
            {
                public static string ErrorCode => "appErrorCode";
                public static string UserText => "opUserText";
                public static string SelectedOptions => "currPageElemSelOptions";
                public static string AccountNumber => "accountNumber";
                public static string AccountDetailsMSO => "accountDetailsMso";
                public static string Agent => "accountSystemAgent";
                public static string BillingDivision => "accountBillingDivision";
                public static string BillingDivisionId => "accountBillingDivisionId";
                public static string BillingId => "accountBillingId";
                public static string System => "accountSystemSys";
                public static string PageViewAdditionalInfo => "pageViewAdditionalInfo";
                public static string Principle => "accountSystemPrin";
                /// <summary>
                /// This key is opToggleState, the same as Variables.Settings.OpToggleState.
                /// EventNames.SignIn.SaveCredentialsState has the same member name but is an event
                /// string, so the group a caller qualifies with decides which one it gets.
                /// </summary>
                public static string SaveCredentialsState => "opToggleState";
            }

            public static class Watches
            {
                public static string LinkAdditionalInfo => "linkAdditionalInfo";
                public static string ViewDeviceStatus => "viewDeviceStatus";
                public static string ViewDeviceType => "viewDeviceType";
                public static string PageViewAdditionalInfo => "pageViewAdditionalInfo";
                public static string ElementCount => "currPageElemItemCnt";
                public static string ElementIndex => "currPageElemIndex";
            }

            public static class Settings
            {
                public static string CurrPageElemStrValue => "currPageElemStrValue";
                public static string OpToggleState => "opToggleState";
            }

            public static class ShareFeedback
            {
                public static string FeedbackParameter => "opUserFeedback";
                public static string CategoryParameter => "opUserCat";
            }

            public static class CountrySearch
            {
                public static string SearchText => "searchText";
                public static string SearchResults => "searchResults";
                public static string Id => "id";
                public static string IdType => "idType";
                public static string Facet => "facet";
                public static string Name => "name";
                public static string ResponseTime => "searchResultsMs";
                public static string PageElementStringValue => "currPageElemStrValue";
            }

            public static class Common
            {
                public static string ElementName => "currPageElemUiName";
                public static string CurrPageElemStrValue => "currPageElemStrValue";
                /// <summary>
                /// The member is named ResultsCount, but the key it returns is searchElem, so look
                /// for the count under searchElem.
                /// </summary>
                public static string ResultsCount => "searchElem";
                public static string ModalText => "modalText";
                public static string ModalName => "modalName";
                public static string AppErrorMessage => "appErrorMessage";
                public static string AppClientErrorCode => "appClientErrorCode";
            }

            public static class ChangePlan
            {
                public static string CurrPageElemStdName => "currPageElemStdName";
                public static string CurrPageElemStrValue => "currPageElemStrValue";
                public static string ModalName => "modalName";
            }

            public static class EarlyUpgrade
            {
                public static string PageViewAdditionalInfo => "pageViewAdditionalInfo";
            }

            public static class ShowOrHidePassword
            {
                /// <summary>
                /// A writable static field. Values.ShowOrHidePassword supplies the bool values
                /// named for it.
                /// </summary>
                public static string ToggleState = "opToggleState";
            }

            public static class Csat
            {
                /// <summary>
                /// These three are writable fields. OpUserCat and OpUserEntryFeedback are the same
                /// key strings as Variables.ShareFeedback, and opUserEntryStrValue appears only
                /// here.
                /// </summary>
                public static string OpUserCat = "opUserCat";
                public static string OpUserEntryStrValue = "opUserEntryStrValue";
                public static string OpUserEntryFeedback = "opUserFeedback";
            }

            public static class ManagePaymentMethod
            {
                public static string ElementName => "currPageElemUiName";
            }
        }

        /// <summary>
        /// Fixed values sent as parameter values. Most are strings, but ShowOrHidePassword and
        /// DeepLink.Selrania hold bools, and SignIn holds string pairs.
        /// </summary>
        public static class Values
        {

            /// <summary>
            /// Both strings equal DevicePaymentPlanTypes.PaidInFull and DevicePaymentPlanTypes.EIP.
            /// These two are writable fields, while those are properties, so reassigning one here
            /// does not change the other.
            /// </summary>
            public static class Common
            {
                public static string PaidInFull = "Paid In Full";
                public static string EIP = "EIP";
            }

            public static class Api
            {
                public static class CurrentState
                {
                    public static string Initiating = "initiating";
                }

                public static class ServiceResults
                {
                    /// <summary>
                    /// Named to match Variables.Api.ServiceResult. TimeOut is a third result
                    /// besides success and failure, so code that reads the value should not treat
                    /// everything other than success as failure.
                    /// </summary>
                    public static string Success = "success";
                    public static string Failure = "failure";
                    public static string TimeOut = "timeout";
                }

                public static class AppSection
                {
                    /// <summary>
                    /// AppSection and AppScreen values are capitalized, and Bill Statement contains
                    /// a space, unlike the camelCase values elsewhere in Values. Compare them with
                    /// exact case and spacing.
                    /// </summary>
                    public static string Unauthorized = "Unauthorized";
                }

                public static class AppScreen
                {
                    public static string Billing = "Billing";
                    public static string BillStatement = "Bill Statement";
                    public static string Undefined = "Undefined";
                }
            }

            public static class Activity
            {
                public static class ChangePlan
                {
                    /// <summary>
                    /// The strings come in three outcomes, each with a modal, a confirmation and a
                    /// cancel: switch to BTG, keep ULM and switch to ULM. There are also three
                    /// toast values and the plain plan names byTheGig and unlimited.
                    /// </summary>
                    public static string SwitchingPlan => "switchingPlan";
                    public static string WaysToSaveData => "waysToSaveData";
                    public static string ToastSwitchToBTG => "toastSwitchToBTGConfirm";
                    public static string ToastSwitchToULM => "toastSwitchToULMConfirm";
                    public static string ToastKeepUnlimited => "toastKeepULM";
                    public static string ByTheGig => "byTheGig";
                    public static string Unlimited => "unlimited";
                    public static string SwitchToBTGModal => "switchToBTGModal";
                    public static string KeepUnlimitedModal => "keepULMModal";
                    public static string SwitchToUnlimitedModal => "switchToULMModal";
                    public static string SwitchToBTGConfirmation => "switchToBTGConfirm";
                    public static string KeepUnlimitedConfirmation => "keepULMConfirm";
                    public static string SwitchToULMConfirmation => "switchToULMConfirm";
                    public static string CancelSwitchToBTG => "cancelSwitchToBTG";
                    public static string CancelKeepUnlimited => "cancelKeepULM";
                    public static string CancelSwitchToULM => "cancelSwitchToULM";
                }
            }
            
            public static class Billing
            {
                public static class PaymentMethod
                {
                    public static string AutoPayCreditCard = "autoPayCC";
                    public static string AutoPayChecking = "autoPayACH";
                    public static string CreditDebitCard = "creditDebitCard";
                    public static string CheckingAccount = "checkingAccount";
                    public static string SavingsAccount = "savingsAccount";
                }

                public static class Statements
                {
                    /// <summary>
                    /// ByTheGig and Unlimited send BTG and UNL here, while
                    /// Values.Activity.ChangePlan uses byTheGig and unlimited. A plan appears under
                    /// different text depending on which group a caller reads.
                    /// </summary>
                    public static string ByTheGig = "BTG";
                    public static string Unlimited = "UNL";
                    public static string Credits = "credits";
                    public static string Payment = "payment";

                    /// <summary>
                    /// Six view values: calls, texts and data, each for ILD and for roaming.
                    /// EventNames.Billing has four current-bill actions that use IntlRoam and
                    /// ILDCalls names instead.
                    /// </summary>
                    public static string ViewILDCalls = "viewILDCalls";
                    public static string ViewILDTexts = "viewILDTexts";
                    public static string ViewILDData = "viewILDData";
                    public static string ViewRoamingCalls = "viewRoamingCalls";
                    public static string ViewRoamingTexts = "viewRoamingTexts";
                    public static string ViewRoamingData = "viewRoamingData";
                }

                public static class Vendor
                {
                    /// <summary>
                    /// Six vendor values. None sends noneOnFile rather than an empty string, so a
                    /// missing card still has a value.
                    /// </summary>
                    public static string None = "noneOnFile";
                    public static string Visa = "visa";
                    public static string MasterCard = "masterCard";
                    public static string Amex = "amex";
                    public static string Discover = "discover";
                    public static string Other = "other";
                }
                public static class OrderDetails
                {
                    /// <summary>
                    /// Two expand, collapse and auto-collapse trios, one for app taxes and one for
                    /// device info, each a distinct string.
                    /// </summary>
                    public static string CollapseAppTaxes = "collapseAppTaxes";
                    public static string ExpandAppTaxes = "expandAppTaxes";
                    public static string AutoCollapseAppTaxes = "autoCollapseAppTaxes";
                    public static string CollapseDeviceInfo = "collapseDeviceInfo";
                    public static string ExpandDeviceInfo = "expandDeviceInfo";
                    public static string AutoCollapseDeviceInfo = "autoCollapseDeviceInfo";
                }

            }

            public static class Navigation
            {
                /// <summary>
                /// These four tab strings equal the section values in Variables.MaintenancePage, so
                /// the two groups can be used interchangeably for those four names.
                /// </summary>
                public static string ActivityTab => "activity";
                public static string BillingTab => "billing";
                public static string SupportTab => "support";
                public static string SettingsTab => "settings";
            }

            public static class RecordLog
            {
                /// <summary>
                /// Capitalized, unlike most values, so compare them with exact case.
                /// </summary>
                public static string Calls => "Calls";
                public static string Texts => "Texts";
                public static string Data => "Data";
            }

            public static class RenderingStatus
            {
                /// <summary>
                /// Error sends completeWithError rather than error, so a rendering that ended with
                /// an error still reads as complete by prefix.
                /// </summary>
                public static string NoRender => "noRender";
                public static string Complete => "complete";
                public static string Error => "completeWithError";
            }

            public static class SignIn
            {
                public static string UnknownErrorCode => "UNKNOWN_ERROR";
                /// <summary>
                /// Each is a two-element array whose first element, savedCredentials, is shared and
                /// whose second is active or inactive. The array is created once, and every read
                /// returns that same instance, so a write to an element by one caller is seen by
                /// all.
                /// </summary>
                public static string[] RememberMeActive { get; } = new[] { "savedCredentials", "active" };
                public static string[] RememberMeInactive { get; } = new[] { "savedCredentials", "inactive" };
            }

            public static class ShowOrHidePassword
            {
                /// <summary>
                /// HidePassword is false and ShowPassword is true. Both are writable static bool
                /// fields, named to go with Variables.ShowOrHidePassword.ToggleState.
                /// </summary>
                public static bool HidePassword = false;
                public static bool ShowPassword = true;
            }

            public static class Biometrics
            {
                /// <summary>
                /// Most values come in face and touch pairs (setup, use, disable, turn off,
                /// invalid). ManualAuth versus BiometricAuth and BiometricsOn versus BiometricsOff
                /// are two further pairs.
                /// </summary>
                public static string Touch => "touch";
                public static string Face => "face";
                public static string SetupFaceBiometric => "setupFaceBiometric";
                public static string SetupTouchBiometric => "setupTouchBiometric";
                public static string UseFaceBiometric => "useFaceBiometric";
                public static string UseTouchBiometric => "useTouchBiometric";
                public static string DisableFaceBiometric => "disableFaceBiometric";
                public static string DisableTouchBiometric => "disableTouchBiometric";
                public static string TurnOffFaceBiometric => "turnOffFaceBiometric";
                public static string TurnOffTouchBiometric => "turnOffTouchBiometric";
                public static string InvalidFaceBiometric => "invalidFaceBiometric";
                public static string InvalidTouchBiometric => "invalidTouchBiometric";
                public static string BiometricsChanged => "biometricsChanged";
                public static string ManualAuth => "manualAuth";
                public static string BiometricAuth => "biometricAuth";
                public static string BiometricsOn => "biometricsOn";
                public static string BiometricsOff => "biometricsOff";
            }

            public static class Toasts
            {
                /// <summary>
                /// Because of the =&gt; body, each read runs the initializer again and returns a
                /// new dictionary, so changes a caller makes to it are not seen by others. The keys
                /// are read from LocalizedStrings at that moment. If two of those keys compare
                /// equal, or one is null, Dictionary.Add throws and the read fails.
                /// </summary>
                public static System.Collections.Generic.Dictionary<string, object> GenerateFeatureToastsDynamicVariables => new System.Collections.Generic.Dictionary<string, object>()
                    {
                        {LocalizedStrings.Toast_UpdatedDeviceName, "Updated device name toast"},
                        {LocalizedStrings.Toast_UpdatedContactInfo, "Updated contact info toast"},
                        {LocalizedStrings.Toast_UpdatedNotification, "toastUpdateNotifications"}
                    };
            }
            public static class Banner
            {
                public static string EditPaymentMethod => "editPaymentMethod";
            }

            public static class DevicePaymentPlanTypes
            {
                /// <summary>
                /// PaidInFull and EIP equal the Values.Common strings. IsByod is the only camelCase
                /// value in this group.
                /// </summary>
                public static string IsByod => "isBYOD";
                public static string PaidInFull => "Paid In Full";
                public static string EIP => "EIP";
            }

            public static class EarlyUpgrade
            {
                /// <summary>
                /// Sends devicePaidInFull, not Paid In Full, so it does not compare equal to
                /// DevicePaymentPlanTypes.PaidInFull.
                /// </summary>
                public static string DevicePaidInFull => "devicePaidInFull";
            }

            public static class DeepLink
            {
                public static class Selrania
                {
                    /// <summary>
                    /// Fail is false and pass is true. These go with
                    /// Variables.DeepLink.Selrania.OpSuccess.
                    /// </summary>
                    public static bool DeepLinkPageFail = false;
                    public static bool DeepLinkPagePass = true;
                }
            }

            public static class FiveG
            {
                /// <summary>
                /// The value ends with a dash and a space, and both are part of the string.
                /// Anything joined after it follows the space, and trimming it changes what is
                /// sent.
                /// </summary>
                public static string is5G => "is5G- ";
            }
        }
    }
}
