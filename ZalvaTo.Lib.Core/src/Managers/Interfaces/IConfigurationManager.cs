/*
 * Exposes read-only environment configuration. This covers API base URLs and web links for help,
 * legal, payment, store and activation pages, plus support contact details. It also covers basic
 * auth credentials, SELRANIA settings, analytics and environment names, and timeout values.
 */
using ZalvaTo.Lib.Core.Configurations;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IConfigurationManager
    {
        string AppName { get; }
        string AppApiBaseUrl { get; }
        string TDCSApiBaseUrl { get; }
        string OrchestratorApiBaseUrl { get; }
        string ForgotUsernamePasswordUrl { get; }
        string CreateUsernameUrl { get; }
        string AddALineUrl { get; }
        string ViewDisclosuresUrl { get; }
        string PlanPackageOptionsUrl { get; }
        string TermsAndConditionsUrl { get; }
        string PrivacyPolicyUrl { get; }
        string CaliConsumerPrivacyRightsUrl { get; }
        string CaliConsumerDoNotSellPIUrl { get; }
        string ManageAutoPayUrl { get; }
        string SupportPhoneNumber { get; }
        string SupportAccessibilityUrl { get; }
        string CPNIHelpUrl { get; }
        /// <summary>
        /// The SMA and MSA app each have a pair of store URLs, one per platform store.
        /// </summary>
        string SMAGooglePlayStoreUrl { get; }
        string SMAAppleAppStoreUrl { get; }
        string AuthenticationBasicAuthUsername { get; }
        string AuthenticationBasicAuthPassword { get; }
        string CaptchaRequiredUrl { get; }
        string NoMobileServiceSupportUrl { get; }
        /// <summary>
        /// Timeout is typed as a string, unlike LoopTimeout and LoopIterations, so any numeric use
        /// needs parsing first.
        /// </summary>
        string Timeout { get; }
        int LoopTimeout { get; }
        int LoopIterations { get; }
        AnalyticsEnvironment AnalyticsEnvironment { get; }
        EnvironmentName EnvironmentName { get; }
        string MakeAdditionalPaymentUrl { get; }
        string FindAStoreUrl { get; }
        string FileAClaimUrl { get; }
        string SELRANIAAppId { get; }
        string SELRANIAApiHostName { get; }
        string SELRANIAClientSecret { get; }
        /// <summary>
        /// CustomerType is the only member here with a setter; every other value is get-only.
        /// </summary>
        CustomerType CustomerType { get; set; }
        /// <summary>
        /// Nullable bool, so an unset value stays distinct from an explicit false.
        /// </summary>
        bool? SELRANIADebugFlag { get; }
        string NoProtectionPlanUrl { get; }
        string FileOrTrackAClaimUrl { get; }
        string AlbetoElectronicPaymentTermsUrl { get; }
        string AlbetoTermsOfServiceUrl { get; }
        string MSAGooglePlayStoreUrl { get; }
        string MSAAppleAppStoreUrl { get; }
        string GetHelpWithActivationUrl { get; }
        string ActivationHelpNewPhoneNumber { get; }
        string FindYourAccountNumberAndPinUrl { get; }
        string ActivateOnWebsiteURL { get; }
        string ViewActivationInstructions { get; }
    }
}
