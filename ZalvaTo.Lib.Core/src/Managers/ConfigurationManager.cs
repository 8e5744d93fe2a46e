using System;
using System.IO;
using ZalvaTo.Lib.Core.Configurations;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Utils;
using Newtonsoft.Json;

namespace ZalvaTo.Lib.Core.Managers
{
    /// <summary>
    /// Loads one embedded JSON configuration when constructed and exposes its values as read-only
    /// properties. If loading fails, _configuration stays null and most string getters return null
    /// rather than throwing.
    /// </summary>
    public class ConfigurationManager : IConfigurationManager
    {
        #region private variables

        /// <summary>
        /// The configuration item
        /// </summary>
        private Configuration _configuration;

        /// <summary>
        /// Used as the log tag for errors raised while loading the configuration.
        /// </summary>
        private static readonly string TAG = typeof(ConfigurationManager).Name;

        #endregion

        #region properties

        /// <summary>
        /// The embedded resource path of the configuration in use
        /// </summary>
        private string ConfigurationPath = string.Empty;

        /// <summary>
        /// The mock configuration.  This is used for Dev and testing only!
        /// </summary>
        private const string Mock = "ZalvaTo.Lib.Core.Configurations.config_mock.json";

        /// <summary>
        /// The audi sst configuration
        /// </summary>
        private const string AudiSST = "ZalvaTo.Lib.Core.Configurations.config_audi_sst.json";

        /// <summary>
        /// The Development SIT configuration
        /// </summary>
        private const string DevSIT = "ZalvaTo.Lib.Core.Configurations.config_dev_sit.json";

        /// <summary>
        /// The ZalvaTo Production configuration
        /// </summary>
        private const string Production = "ZalvaTo.Lib.Core.Configurations.config_production.json";

        /// <summary>
        /// The ZalvaTo MG-Integration configuration
        /// </summary>
        private const string MGIntegration = "ZalvaTo.Lib.Core.Configurations.config_mg.json";

        /// <summary>
        /// The path has to be set before the stream is opened, because LoadConfiguration reads
        /// whatever ConfigurationPath holds at that moment.
        /// </summary>
        public ConfigurationManager()
        {
            SetConfigFilePath();
            // Any failure inside LoadConfiguration is caught and logged, so construction still
            // succeeds and _configuration is left null.
            LoadConfiguration(StreamUtil.GetStream(typeof(ConfigurationManager), ConfigurationPath));
        }

        /// <summary>
        /// Gets the app display name
        /// </summary>
        /// <returns>The app name</returns>
        public string AppName
        {
            // Like most getters here, this uses the null-conditional operator, so it returns null
            // when the configuration failed to load.
            get { return _configuration?.AppName; }
        }

        /// <summary>
        /// Gets the app API base URL
        /// </summary>
        /// <returns>The API base URL</returns>
        public string AppApiBaseUrl
        {
            get { return _configuration?.AppApiBaseUrl; }
        }

        /// <summary>
        /// Gets the TDCS API base URL
        /// </summary>
        /// <returns>The API base URL</returns>
        public string TDCSApiBaseUrl
        {
            get { return _configuration?.TDCSApiBaseUrl; }
        }
        /// <summary>
        /// Returns null when no configuration was loaded.
        /// </summary>
        public string OrchestratorApiBaseUrl
        {
            get { return _configuration?.OrchestratorApiBaseUrl; }
        }
        /// <summary>
        /// Gets the forgot password URL link
        /// </summary>
        /// <returns>The forgot password URL link</returns>
        public string ForgotUsernamePasswordUrl
        {
            get { return _configuration?.ForgotUsernamePasswordUrl; }
        }

        /// <summary>
        /// Gets the create username URL link
        /// </summary>
        /// <returns>The create username URL link</returns>
        public string CreateUsernameUrl
        {
            get { return _configuration?.CreateUsernameUrl; }
        }

        /// <summary>
        /// Gets the add a line URL link
        /// </summary>
        /// <returns>The add a line URL link</returns>
        public string AddALineUrl
        {
            get { return _configuration?.AddALineUrl; }
        }

        /// <summary>
        /// Gets the view disclosures URL link
        /// </summary>
        public string ViewDisclosuresUrl {
            get { return _configuration?.ViewDisclosuresUrl;  }
        }

        /// <summary>
        /// Gets the plan package options URL link
        /// </summary>
        public string PlanPackageOptionsUrl {
            get { return _configuration?.PlanPackageOptionsUrl; }
    }

        /// <summary>
        /// Gets the Privacy Policy URL link
        /// </summary>
        public string PrivacyPolicyUrl {
            get { return _configuration?.PrivacyPolicyUrl; }
        }
        
        /// <summary>
        /// Gets the California consumer privacy rights URL link
        /// </summary>
        public string CaliConsumerPrivacyRightsUrl {
            get { return _configuration?.CaliConsumerPrivacyRightsUrl; }
        }

        /// <summary>
        /// Gets the California consumer do not sell personal information URL link
        /// </summary>
        public string CaliConsumerDoNotSellPIUrl {
            get { return _configuration?.CaliConsumerDoNotSellPIUrl; }
        }

        /// <summary>
        /// Gets the manage autopay URL link
        /// </summary>
        /// <returns>The manage autopay URL link</returns>
        public string ManageAutoPayUrl
        {
            get { return _configuration?.ManageAutoPayUrl; }
        }

        /// <summary>
        /// Gets the accessibility website URL
        /// </summary>
        public string SupportAccessibilityUrl
        {
            get { return _configuration?.SupportAccessibilityUrl; }
        }

        /// <summary>
        /// Gets the CPNI Help website URL
        /// </summary>
        public string CPNIHelpUrl
        {
            get { return _configuration?.CPNIHelpUrl; }
        }

        /// <summary>
        /// Gets the SMA Google Play URL
        /// </summary>
        public string SMAGooglePlayStoreUrl
        {
            get { return _configuration?.SMAGooglePlayStoreUrl; }
        }

        /// <summary>
        /// Gets the SMA Apple App Store URL
        /// </summary>
        public string SMAAppleAppStoreUrl
        {
            get { return _configuration?.SMAAppleAppStoreUrl; }
        }

        /// <summary>
        /// Gets authentication Basic Auth username
        /// </summary>
        public string AuthenticationBasicAuthUsername
        {
            get { return _configuration?.AuthenticationBasicAuthUsername; }
        }

        /// <summary>
        /// Gets authentication Basic Auth password
        /// </summary>
        public string AuthenticationBasicAuthPassword
        {
            get { return _configuration?.AuthenticationBasicAuthPassword; }
        }

        /// <summary>
        /// Gets the Captcha Required URL process
        /// </summary>
        /// <returns>The captcha required URL process</returns>
        public string CaptchaRequiredUrl
        {
            get { return _configuration?.CaptchaRequiredUrl; }
        }

        /// <summary>
        /// Gets the No Mobile Service Support URL process
        /// </summary>
        /// <returns>The no mobile service support URL process</returns>
        public string NoMobileServiceSupportUrl
        {
            get { return _configuration?.NoMobileServiceSupportUrl; }
        }

        /// <summary>
        /// Gets the service API timeout
        /// </summary>
        /// <returns>The service API timeout</returns>
        public string Timeout
        {
            get { return _configuration?.Timeout; }
        }

        /// <summary>
        /// Unlike most getters, this reads _configuration without a null check, so it throws
        /// NullReferenceException if loading failed.
        /// </summary>
        public int LoopTimeout
        {
            get { return _configuration.LoopTimeout; }
        }

        /// <summary>
        /// No null check here either: it throws if the configuration failed to load.
        /// </summary>
        public int LoopIterations
        {
            get { return _configuration.LoopIterations; }
        }

        /// <summary>
        /// Gets the Analytics Environment
        /// </summary>
        /// <returns>The Analytics Environment</returns>
        public AnalyticsEnvironment AnalyticsEnvironment
        {
            // Falls back to Dev when no configuration is loaded, so a failed load reports the Dev
            // analytics environment.
            get { return _configuration?.AnalyticsEnvironment ?? AnalyticsEnvironment.Dev; }
        }

        /// <summary>
        /// Gets the Environment Name
        /// </summary>
        /// <returns>The Environment Name</returns>
        public EnvironmentName EnvironmentName
        {
            // Falls back to Unknown when no configuration is loaded.
            get { return _configuration?.EnvironmentName ?? EnvironmentName.Unknown; }
        }

        /// <summary>
        /// Gets the Make Additional Payment Url Link
        /// </summary>
        /// <returns>The Make Additional Payment Url Link</returns>
        public string MakeAdditionalPaymentUrl
        {
            get
            {
                // No null check: this throws if the configuration failed to load.
                return _configuration.MakeAdditionalPaymentUrl;
            }
        }

        /// <summary>
        /// Gets the Find A Store Url Link
        /// </summary>
        /// <returns>The Find A Store Url Link</returns>
        public string FindAStoreUrl
        {
            get
            {
                // No null check: this throws if the configuration failed to load.
                return _configuration.FindAStoreUrl;
            }
        }

        /// <summary>
        /// Gets the File a Claim Url Link
        /// </summary>
        /// <returns>The File a Claim Url Link</returns>
        public string FileAClaimUrl
        {
            get
            {
                // No null check: this throws if the configuration failed to load.
                return _configuration.FileAClaimUrl;
            }
        }

        /// <summary>
        /// Gets the SELRANIA App Id
        /// </summary>
        /// <returns>The SELRANIA App Id</returns>
        public string SELRANIAAppId
        {
            get { return _configuration?.SELRANIAAppId; }
        }

        /// <summary>
        /// Gets the SELRANIA API Host Name
        /// </summary>
        /// <returns>The SELRANIA API Host Name</returns>
        public string SELRANIAApiHostName
        {
            get { return _configuration?.SELRANIAApiHostName; }
        }

        /// <summary>
        /// Gets the SELRANIA Client Secret
        /// </summary>
        /// <returns>The SELRANIA Client Secret</returns>
        public string SELRANIAClientSecret
        {
            get { return _configuration?.SELRANIAClientSecret; }
        }

        /// <summary>
        /// Gets the SELRANIA Debug Flag
        /// </summary>
        /// <returns>The SELRANIA Debug Flag</returns>
        public bool? SELRANIADebugFlag
        {
            // Nullable, so a missing configuration gives null instead of false.
            get { return _configuration?.SELRANIADebugFlag; }
        }

        /// <summary>
        /// Gets the no protection plan url
        /// </summary>
        public string NoProtectionPlanUrl {
            get { return _configuration?.NoProtectionPlanUrl; }
        }

        /// <summary>
        /// Gets the file/track claim link
        /// </summary>
        public string FileOrTrackAClaimUrl {
            get { return _configuration?.FileOrTrackAClaimUrl; }
        }

        /// <summary>
        /// Get the Albeto Electronic Payment Terms Url
        /// </summary>
        public string AlbetoElectronicPaymentTermsUrl
        {
            get { return _configuration?.AlbetoElectronicPaymentTermsUrl; }
        }

        /// <summary>
        /// Get the Albeto Terms Of Service Url
        /// </summary>
        public string AlbetoTermsOfServiceUrl
        {
            get { return _configuration?.AlbetoTermsOfServiceUrl; }
        }

        /// <summary>
        /// Gets the MSA Google Play URL
        /// </summary>
        public string MSAGooglePlayStoreUrl
        {
            get { return _configuration?.MSAGooglePlayStoreUrl; }
        }

        /// <summary>
        /// Gets the MSA Apple App Store URL
        /// </summary>
        public string MSAAppleAppStoreUrl
        {
            get { return _configuration?.MSAAppleAppStoreUrl; }
        }

		/// <summary>
        /// Gets the get help with phone activation URL link
        /// </summary>
        /// <returns>The get help with phone activation URL link</returns>
        public string GetHelpWithActivationUrl
        {
            get { return _configuration?.GetHelpWithActivationUrl; }
        }

        /// <summary>
        /// Gets the support phone number for new customers
        /// </summary>
        /// <returns>The support phone number as a string</returns>        
        public string ActivationHelpNewPhoneNumber
        {
            get { return _configuration?.ActivationHelpNewPhoneNumber; }
        }

        /// <summary>
        /// Gets the find your account number and PIN URL link
        /// </summary>
        /// <returns>The find your account number and PIN URL link</returns>
        public string FindYourAccountNumberAndPinUrl
        {
            get { return _configuration?.FindYourAccountNumberAndPinUrl; }
        }

        /// <summary>
        /// Gets the activate on website url link
        /// </summary>
        /// <returns>The activate on website URL</returns>
        public string ActivateOnWebsiteURL
        {
            get { return _configuration?.ActivateOnWebsiteURL; }
        }

        /// <summary>
        /// Gets the view activation instructions url link
        /// </summary>
        public string ViewActivationInstructions {
            get { return _configuration?.ViewActivationInstructions; }
        }

        /// <summary>
        /// Gets and sets the customer type
        /// </summary>
        /// <returns>The customer type</returns>
        public CustomerType CustomerType { get; set; }

        /// <summary>
        /// Gets the Support Phone Number
        /// </summary>
        /// <returns>The customer support number as a string</returns>
        public string SupportPhoneNumber { get { return DetermineSupportPhoneNumber(); } }

        /// <summary>
        /// Gets the Terms and Conditions Url
        /// </summary>
        /// <returns>The Terms and Conditions Url</returns>
        public string TermsAndConditionsUrl { get { return DetermineTermsAndConditionsUrl(); } }

        #endregion

        #region public methods

        /// <summary>
        /// Sets the configuration file path.
        /// </summary>
        private void SetConfigFilePath()
        {
            // For Dev and Testing, ConfigurationPath can be switched
            ConfigurationPath = Mock;
            // This is only used for release build.
            ConfigurationPath = Production;
        }

        #endregion

        #region private methods

        /// <summary>
        /// Load the configuration from embedded resources
        /// </summary>
        private void LoadConfiguration(Stream stream)
        {
            // Errors from reading or parsing are swallowed and logged. A JSON body that
            // deserializes to null also leaves _configuration null.
            try
            {
                using (var reader = new StreamReader(stream))
                {
                    var json = reader.ReadToEnd();
                    // Replaces any configuration held before. Fields absent from the JSON keep
                    // their default values.
                    _configuration = JsonConvert.DeserializeObject<Configuration>(json);
                }
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "LoadConfiguration() Failed: ", e);
            }
        }

        /// <summary>
        /// Only COMMERCIAL selects the commercial number; every other CustomerType, including the
        /// default value, gets the residential one.
        /// </summary>
        private string DetermineSupportPhoneNumber()
        {
            switch (CustomerType)
            {
                case CustomerType.COMMERCIAL:
                    return _configuration?.CommercialSupportPhoneNumber;
                default:
                    return _configuration?.ResidentialSupportPhoneNumber;
            }
        }

        /// <summary>
        /// Same rule as the phone number: only COMMERCIAL gets the commercial URL, and everything
        /// else gets the residential one.
        /// </summary>
        private string DetermineTermsAndConditionsUrl()
        {
            switch (CustomerType)
            {
                case CustomerType.COMMERCIAL:
                    return _configuration?.CommercialTermsAndConditionsUrl;
                default:
                    return _configuration?.ResidentialTermsAndConditionsUrl;
            }
        }

        #endregion
    }
}
