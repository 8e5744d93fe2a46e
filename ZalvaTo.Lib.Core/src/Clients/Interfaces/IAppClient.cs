/*
 * Declares the asynchronous operations an app client exposes. They cover authentication and
 * profile, bill statements and orders, devices, plans and usage, and account and marketing
 * settings. They also cover support content, international rates, configuration, campaigns,
 * contact verification, insurance plans and line activation. Calls that only change server state
 * return a bare Task; the others return DTO or model types. Only signatures are set here, so
 * argument checks and error behaviour belong to the implementing class.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Clients.Interfaces
{
    public interface IAppClient
    {
        Task<Authentication> CreateAuthentication(string username, string password, string last4imei);
        Task<Profile> GetProfile();
        Task<AppVersion> GetAppVersion();
        Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions);
        Task<BillStatement> GetCurrentBillStatement();
        Task<BillStatement> GetBillStatement(string statementId);
        Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementId);
        Task<HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviews();
        /// <summary>
        /// Without the attribute's error flag, callers still compile and only get a warning.
        /// </summary>
        [System.Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviews instead.")]
        Task<HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviews_Deprecated();
        Task<OrderSummariesDTO> GetOrdersList();
        Task<OrderDTO> GetOrderByOrderNumber(string orderNumber);
        Task<DevicesDTO> GetDevices(bool includeActivationDetails, string activeStatus);
        Task<PlansDTO> GetPlansDTO();
        Task<Plan> GetPlan(string lineId);
        /// <summary>
        /// offset defaults to 0 when omitted.
        /// </summary>
        Task<UsageDTO> GetUsageSummaries(int offset = 0);
        /// <summary>
        /// When omitted, chunkSize is 10 and both paginationOffset and cycleOffset are 0.
        /// </summary>
        Task<UsageDetailsDTO> GetUsageLineDetails(string lineId, RecordLogActivityType activityType, RecordLogPlanType planType, int chunkSize = 10, int paginationOffset = 0, int cycleOffset = 0);
        Task<UsageDetailsSummaryDTO> GetUsageLineDetailsSummary(string lineId, int cycleOffset = 0);
        Task UpdateLineNickname(string lineId, string nickname);
        Task UpdatePlanType(string lineId, string type);
        /// <summary>
        /// amount is decimal, so the value keeps exact decimal digits with no binary rounding.
        /// </summary>
        Task MakeOneTimePayment(string deviceId, decimal amount);
        Task CreatePlanCancellation(string lineId);
        Task<AccountSettings> GetAccountSettings();
        Task UpdateAccountSettings(BaseAccountSettings accountSettings);
        Task<MarketingSpecialOffers> GetMarketingSpecialOffers();
        Task UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers);
        Task<SupportOverviewDTO> GetSupportOverviewContent();
        Task<SupportSearchResult> GetSupportSearchResults(string query);
        Task<CountriesDTO> FindCountries(string countryName);
        Task<InternationalRatesDTO> FindInternationalRates(string countryId);
        /// <summary>
        /// Both configuration calls take the same client, device, app and OS arguments; the
        /// PostAuth form adds accountGuid and partnerType.
        /// </summary>
        Task<TDCSConfig> GetTDCSConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey);
        Task<TDCSConfig> PostAuthTDCSConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType);
        Task<ActivitySummaryDTO> GetActivitySummary();
        /// <summary>
        /// Takes a complete url rather than a route and returns the raw bytes.
        /// </summary>
        Task<byte[]> GetByteArrayAsync(string url);
        Task<AkanaSessionTokenResponseDTO> GetSELRANIASession();
        Task PutCampaign(CampaignsResponseDTO input);
        Task<CampaignsDTO> GetCampaigns();
        Task SendVerificationCode(string contactGuid, string verificationMethod);
        Task VerifyVerificationCode(string contactGuid, string verificationValue);
        Task<InsurancePlanDTO> GetInsurancePlans(DeviceOSType deviceType, string planID);

        /// <summary>
        /// Most activation calls are keyed by lineId; porting eligibility takes a number and
        /// consent status takes an order number.
        /// </summary>
        Task<AccountLineSummary> GetAccountLineSummary(string lineId);
        Task<OrderDTO> GetShippingOrderByOrderNumber(string orderNumber);
        Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId);
        Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId);
        Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry);
        Task UpdateActivationLine(string lineId, ActivationBody activationBody);
        Task<CarrierDTO> GetActivationCarriers();
        Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber);
        Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber);
        Task ActivateNdelLine(string lineId);
    }
}
