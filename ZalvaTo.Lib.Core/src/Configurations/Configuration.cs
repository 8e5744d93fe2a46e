/*
 * Holds the app's settings as plain read-write properties: base addresses for its web APIs, links
 * and phone numbers shown to users, credentials, and timing values. Nothing here validates, parses
 * or defaults them. Any property never assigned keeps the language default: null for strings, 0
 * for ints, false for bools and the zero value for enums.
 */
namespace ZalvaTo.Lib.Core.Configurations
{
    public class Configuration
    {
        public string AppName { get; set; }
        public string AppApiBaseUrl { get; set; }
        public string TDCSApiBaseUrl { get; set; }
        public string OrchestratorApiBaseUrl { get; set; }
        public string ForgotUsernamePasswordUrl { get; set; }
        public string CreateUsernameUrl { get; set; }
        public string AddALineUrl { get; set; }
        public string ViewDisclosuresUrl { get; set; }
        public string PlanPackageOptionsUrl { get; set; }
        public string ResidentialTermsAndConditionsUrl { get; set; }
        public string CommercialTermsAndConditionsUrl { get; set; }
        public string PrivacyPolicyUrl { get; set; }
        public string CaliConsumerPrivacyRightsUrl { get; set; }
        public string CaliConsumerDoNotSellPIUrl { get; set; }
        public string ManageAutoPayUrl { get; set; }
        public string ResidentialSupportPhoneNumber { get; set; }
        public string CommercialSupportPhoneNumber { get; set; }
        public string SupportAccessibilityUrl { get; set; }
        public string CPNIHelpUrl { get; set; }
        public string SMAGooglePlayStoreUrl { get; set; }
        public string SMAAppleAppStoreUrl { get; set; }
        /// <summary>
        /// The basic-auth username and password are kept as plain strings, and nothing in this
        /// class masks or encodes them.
        /// </summary>
        public string AuthenticationBasicAuthUsername { get; set; }
        public string AuthenticationBasicAuthPassword { get; set; }
        public string CaptchaRequiredUrl { get; set; }
        public string NoMobileServiceSupportUrl { get; set; }
        /// <summary>
        /// Timeout is a string, unlike the int loop settings below, so it gets no unit or numeric
        /// check here.
        /// </summary>
        public string Timeout { get; set; }
        /// <summary>
        /// Both loop values default to 0 when left unset.
        /// </summary>
        public int LoopTimeout { get; set; }
        public int LoopIterations { get; set; }
        /// <summary>
        /// If never assigned, each enum property holds its type's zero value, which need not be a
        /// named member.
        /// </summary>
        public AnalyticsEnvironment AnalyticsEnvironment { get; set; }
        public EnvironmentName EnvironmentName { get; set; }
        public string MakeAdditionalPaymentUrl { get; set; }
        public string FindAStoreUrl { get; set; }
        public string FileAClaimUrl { get; set; }
        /// <summary>
        /// The SELRANIA settings form one group: an app id, a host name, a client secret and a
        /// debug flag that is false unless set.
        /// </summary>
        public string SELRANIAAppId { get; set; }
        public string SELRANIAApiHostName { get; set; }
        public string SELRANIAClientSecret { get; set; }
        public bool SELRANIADebugFlag { get; set; }
        public string NoProtectionPlanUrl { get; set; }
        public string FileOrTrackAClaimUrl { get; set; }
        public string AlbetoElectronicPaymentTermsUrl { get; set; }
        public string AlbetoTermsOfServiceUrl { get; set; }
        public string MSAGooglePlayStoreUrl { get; set; }
        public string MSAAppleAppStoreUrl { get; set; }
        public string GetHelpWithActivationUrl { get; set; }
        public string ActivationHelpNewPhoneNumber { get; set; }
        public string FindYourAccountNumberAndPinUrl { get; set; }
        public string ActivateOnWebsiteURL { get; set; }
        public string ViewActivationInstructions { get; set; }
    }
}
