/*
 * Builds the banner shown to a user from a banner category: each recognised category maps to a
 * fixed severity, message and call-to-action, with some messages filled in from account data.
 * GetBannerAlert covers payment-method, past-due, hotline and one-time-payment states, while
 * GetActivationBannerAlertOptions covers port-transfer problems. Both build a new
 * BannerAlertOptions per call and return null for any category they do not handle, so callers must
 * check for null before showing anything.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;
using ZalvaTo.Lib.Core.DTOs;
using AnalyticsConstants = ZalvaTo.Lib.Core.Resources.AnalyticsConstants;

namespace ZalvaTo.Lib.Core.DataFactories
{
    public static class BannerAlertsFactory
    {
        /// <summary>
        /// Each data argument is read by at most one kind of case: configurationManager by the two
        /// deprecated expiry cases, accountBalanceSummary by the past-due case, autoPaymentMethod
        /// by the overdue-and-expired case and otmpStatus by the failed-payment case, so the rest
        /// may be null for a given category. configurationManager is read with ?., giving a null
        /// Url when it is null, whereas the other three are dereferenced directly and throw
        /// NullReferenceException when null in their case.
        /// </summary>
        public static BannerAlertOptions GetBannerAlert(IConfigurationManager configurationManager, BannerAlertCategoryType bannerAlertCategoryType, PaymentMethodDTO autoPaymentMethod, AccountBalanceSummary accountBalanceSummary, OTMPStatus otmpStatus)
        {


            switch (bannerAlertCategoryType)
            {
                // The deprecated expiry banners keep a separate Title and Message and send the
                // user to the configured auto-pay page through a text link, leaving CTAButtonText
                // empty.
                case BannerAlertCategoryType.PaymentMethodExpiringSoonDeprecated:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Info,
                        Category = BannerAlertCategoryType.PaymentMethodExpiringSoonDeprecated,
                        Title = LocalizedStrings.AutoPayBanner_Card_ExpiringSoon,
                        Message = LocalizedStrings.AutoPay_CardStatus_BannerMessage,
                        Url = configurationManager?.ManageAutoPayUrl,
                        CTALinkText = LocalizedStrings.AutoPay_EditPaymentMethod,
                        CTAButtonText = string.Empty,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction
                    };
                // Same layout as the expiring-soon case above, with Error severity and the expired
                // title.
                case BannerAlertCategoryType.PaymentMethodExpiredDeprecated:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.PaymentMethodExpiredDeprecated,
                        Title = LocalizedStrings.AutoPayBanner_Card_Expired,
                        Message = LocalizedStrings.AutoPay_CardStatus_BannerMessage,
                        Url = configurationManager?.ManageAutoPayUrl,
                        CTALinkText = LocalizedStrings.AutoPay_EditPaymentMethod,
                        CTAButtonText = string.Empty,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction
                    };

                // The past-due template gets accountBalanceSummary.Unpaid in its placeholder.
                // CTALinkText is not assigned here, so it keeps the BannerAlertOptions default.
                // Like every banner using the one-time payment button, this one also carries the
                // OTMP feature-start analytics event.
                case BannerAlertCategoryType.BillStatementManualPayment_PastDue:
                return new BannerAlertOptions()
                {
                    Severity = BannerSeverityType.Error,
                    Category = BannerAlertCategoryType.BillStatementManualPayment_PastDue,
                    Title = string.Empty,
                    Message = string.Format(LocalizedStrings.OTMP_PastDue, accountBalanceSummary.Unpaid),
                    Url = string.Empty,
                    CTAButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton,
                    CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction,
                    CTAAnalyticsFeatureStartEvent =AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature
                };

                // Hotlined accounts get a fixed message with no amount; otherwise this matches the
                // past-due banner.
                case BannerAlertCategoryType.BillStatementManualPayment_HotLined:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.BillStatementManualPayment_HotLined,
                        Title = string.Empty,
                        Message = LocalizedStrings.OTMP_Hotlined,
                        Url = string.Empty,
                        CTAButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction,
                        CTAAnalyticsFeatureStartEvent = AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature
                    };
                // The current expiry banners fold title and body into one line as "expiry title:
                // card status message", leave Title and Url empty, and offer a
                // manage-payment-method button instead of a link.
                case BannerAlertCategoryType.PaymentMethodExpiringSoon:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Info,
                        Category = BannerAlertCategoryType.PaymentMethodExpiringSoon,
                        Title = string.Empty,
                        Message = string.Format("{0}: {1}", LocalizedStrings.AutoPayBanner_Card_ExpiringSoon, LocalizedStrings.AutoPay_CardStatus_BannerMessage),
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.AutoPay_ManagePaymentMethod,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction
                    };

                // Error-severity counterpart of the expiring-soon banner above, built the same
                // way.
                case BannerAlertCategoryType.PaymentMethodExpired:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.PaymentMethodExpired,
                        Title = string.Empty,
                        Message = string.Format("{0}: {1}", LocalizedStrings.AutoPayBanner_Card_Expired, LocalizedStrings.AutoPay_CardStatus_BannerMessage),
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.AutoPay_ManagePaymentMethod,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction
                    };


                // The only category whose text depends on the stored auto-pay method: Last4CN
                // fills the template placeholder.
                case BannerAlertCategoryType.OverDueAndPaymentMethodExpired:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.OverDueAndPaymentMethodExpired,
                        Title = string.Empty,
                        Message = string.Format(LocalizedStrings.OverDueAndPaymentMethodExpiredBannerMessage, autoPaymentMethod.Last4CN),
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.AutoPay_ManagePaymentMethod,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction
                    };


                // This case and the California past-due-and-expired case pair the
                // edit-payment-method button with EditPayMethodAction from the aliased
                // AnalyticsConstants rather than the generic make-payment event used by the other
                // cases.
                case BannerAlertCategoryType.PastDueAndPaymentMethodExpired:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.PastDueAndPaymentMethodExpired,
                        Title = string.Empty,
                        Message = LocalizedStrings.PastDueAndPaymentMethodExpiredBannerMessage,
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.AutoPay_EditPaymentMethod,
                        CTAAnalyticsEvent = AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction
                    };



                // Fixed California wording with the same make-payment button and analytics pair as
                // the other past-due banners.
                case BannerAlertCategoryType.CaliforniaPastDue:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.CaliforniaPastDue,
                        Title = string.Empty,
                        Message = LocalizedStrings.CaliforniaPastDueMessage,
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction,
                        CTAAnalyticsFeatureStartEvent = AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature
                    };

                // California variant of the past-due-and-expired banner above, with its own fixed
                // message.
                case BannerAlertCategoryType.CalifornialPastDueAndPaymentMethodExpired:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.CalifornialPastDueAndPaymentMethodExpired,
                        Title = string.Empty,
                        Message = LocalizedStrings.CaliforniaPastDueAndCardExpiredMessage,
                        Url = string.Empty,
                        CTALinkText = string.Empty,
                        CTAButtonText = LocalizedStrings.AutoPay_EditPaymentMethod,
                        CTAAnalyticsEvent = AnalyticsConstants.EventNames.BillingManageAutoPay.EditPayMethodAction


                    };

                // The failure template gets otmpStatus.PaymentAmountApplied in its placeholder.
                case BannerAlertCategoryType.OTMPFailed:
                    return new ZalvaTo.Lib.Core.Models.BannerAlertOptions
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.OTMPFailed,
                        Title = string.Empty,
                        Message = string.Format(LocalizedStrings.OTMP_PaymentFailed, otmpStatus.PaymentAmountApplied),
                        Url = string.Empty,
                        CTAButtonText = LocalizedStrings.OneTimeManualPayment_MakePaymentButton,
                        CTALinkText = string.Empty,
                        CTAAnalyticsEvent = AnalyticsConstantsFile.AnalyticsEvents.GenericActions.MakePaymentButtonAction,
                        CTAAnalyticsFeatureStartEvent = AnalyticsConstantsFile.AnalyticsFeatures.OTMP.OneTimePaymentFeature
                    };


                // None and any unlisted category, including the port-transfer ones handled by
                // GetActivationBannerAlertOptions, produce no banner.
                case BannerAlertCategoryType.None:
                    return null;
                default:
                    return null;
            }
        }
        /// <summary>
        /// selectedCarrier is read only by the PortTransferError case; when it is null,
        /// string.Format inserts an empty string. Neither activation banner sets a call-to-action
        /// text or an analytics event.
        /// </summary>
        public static BannerAlertOptions GetActivationBannerAlertOptions(BannerAlertCategoryType bannerAlertCategoryType, string selectedCarrier = null)
        {
            switch (bannerAlertCategoryType)
            {
                case BannerAlertCategoryType.PortTransferAlbetoVoice:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.PortTransferAlbetoVoice,
                        Title = string.Empty,
                        Message = LocalizedStrings.PortTransferAlbetoVoice,
                        Url = string.Empty,
                        CTAButtonText = string.Empty,
                        CTALinkText = string.Empty
                    };
                case BannerAlertCategoryType.PortTransferError:
                    return new BannerAlertOptions()
                    {
                        Severity = BannerSeverityType.Error,
                        Category = BannerAlertCategoryType.PortTransferError,
                        Title = string.Empty,
                        Message = string.Format(LocalizedStrings.PortTransferAlbetoError, selectedCarrier),
                        Url = string.Empty,
                        CTAButtonText = string.Empty,
                        CTALinkText = string.Empty
                    };
                // Every other category, including all those GetBannerAlert handles, yields null
                // here.
                default:
                    return null;
            }
        }
    }
}
