/*
 * Builds routes for a mobile account REST API from fixed path segments, API versions, ids and
 * query parameters, and passes them to inherited GET, POST and PUT helpers, returning their tasks
 * without awaiting them. Session state lives in the shared IAuthenticationManager.
 * AddAuthorizationHeader copies its token and token time onto the HttpClient's default headers,
 * HandleResponse stores a new token time from each response back into it, and
 * UpdateTokenTimeHeader writes that time onto the client again. Because these are default request
 * headers on one Client, each change applies to every later request sent through it.
 * CreateAuthentication resets the session headers itself before posting the login. TDCS calls are
 * sent to a separately configured base URL through the custom-URL helpers.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.Serialization;
using System.Text;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Clients
{
    public class AppClient : BaseClient, IAppClient
    {
        /// <summary>
        /// Basic credentials from configuration. UpdateBasicAuthHeader acts only when both are
        /// non-empty.
        /// </summary>
        private readonly string _basicAuthUsername;
        private readonly string _basicAuthPassword;
        /// <summary>
        /// Prefixed to TDCS routes by string concatenation. The base class is given AppApiBaseUrl
        /// instead, so TDCS calls cannot use the ordinary relative helpers.
        /// </summary>
        private readonly string _tdcsBaseUrl;
        /// <summary>
        /// Shared session holder. It supplies Token and TokenTime, receives refreshed TokenTime
        /// values from responses, keeps the last basic auth header, and carries the IsHeadersAdded
        /// flag.
        /// </summary>
        private readonly IAuthenticationManager _authenticationManager;
        /// <summary>
        /// Read only for the V2Settings flag, which selects the API version of the account settings
        /// endpoints.
        /// </summary>
        private readonly IDynamicConfigurationManager _dynamicConfigurationManager;

        /// <summary>
        /// Path segment constants. Each route method joins its own sequence of these with a version
        /// and ids. Some appear twice in one route, as ActivationResource does in the activation
        /// routes and RatesResource does in FindInternationalRates.
        /// </summary>
        private readonly string AccountResource = "account";
        private readonly string ActivateResource = "activate";
        private readonly string ActivationResource = "activation";
        private readonly string ActivityResource = "activity";
        private readonly string SelraniaResource = "selrania";
        private readonly string AuthenticateResource = "authenticate";
        private readonly string AuthResource = "auth";
        private readonly string AutopayResource = "autopay";
        private readonly string BillingResource = "billing";
        private readonly string CampaignResource = "campaign";
        private readonly string CampaignsResource = "campaigns";
        private readonly string CancelPlanResource = "cancel";
        private readonly string CarriersResource = "carriers";
        private readonly string CmsResource = "cms";
        private readonly string ContactsResource = "contacts";
        private readonly string ContentResource = "content";
        private readonly string ConsentResource = "consent";
        private readonly string CountriesResource = "countries";
        private readonly string CurrentBillStatementResource = "current";
        private readonly string CustomerResource = "customer";
        private readonly string DetailsResource = "details";
        private readonly string DevicesResource = "devices";
        /// <summary>
        /// Segment placed after the line id when updating a line's display name.
        /// </summary>
        private readonly string DisplayLineNicknameUpdateResource = "display";
        private readonly string EligibilityResource = "eligibility";
        private readonly string InsurancePlanResource = "insuranceplans";
        private readonly string InternationalResource = "international";
        private readonly string LineResource = "lines";
        private readonly string MarketingResource = "marketing";
        private readonly string MobileResource = "mobile";
        private readonly string NdelResource = "ndel";
        private readonly string NotificationServiceResource = "notification";
        private readonly string OneTimePaymentResource = "onetime";
        private readonly string OptInOutResource = "opt-in-out";
        private readonly string OrdersResource = "orders";
        private readonly string PaymentResource = "payment";
        private readonly string PlansResource = "plans";
        private readonly string PlanUpgradesResource = "plan-upgrades";
        private readonly string PortingResource = "porting";
        private readonly string ProfileResource = "profile";
        private readonly string RatesResource = "rates";
        private readonly string SendResource = "send";
        private readonly string SessionResource = "session";
        private readonly string SettingsResource = "settings";
        private readonly string StatementListResource = "statement-list";
        private readonly string StatementsResource = "statements";
        private readonly string StatusResource = "status";
        private readonly string SummaryResource = "summary";
        private readonly string SupportSearchResource = "search";
        private readonly string TermsResource = "terms";
        private readonly string TransactionsResource = "transactions";
        private readonly string UsageResource = "usage";
        private readonly string ValidateResource = "validate";
        private readonly string VerificationResource = "verification";
        private readonly string VersionResource = "version";
        /// <summary>
        /// From here the constants are query parameter names, except the two values noted below.
        /// </summary>
        private readonly string AcceptedTermsAndConditionsParam = "userAcceptedTerms";
        private readonly string ActivityTypeParam = "activityType";
        private readonly string ChunkSizeParam = "chunkSize";
        private readonly string CountryIdParam = "countryId";
        private readonly string CountryNameParam = "countryName";
        private readonly string DeviceOSParam = "deviceOS";
        private readonly string DisplayNameParam = "displayName";
        private readonly string PlanIDParam = "planId";
        private readonly string PlanTypeParam = "planType";
        private readonly string RecordOffsetParam = "recordOffset";
        private readonly string RetryParam = "retry";
        /// <summary>
        /// A value rather than a name; it is always sent as the contentType parameter of support
        /// searches.
        /// </summary>
        private readonly string SearchArticleContentType = "support_article";
        private readonly string SearchContentTypeParam = "contentType";
        private readonly string SearchQueryParam = "searchQuery";
        private readonly string SupportContentParam = "id";
        private readonly string UsageCycleOffsetParam = "usageCycleOffset";
        /// <summary>
        /// A path-like value sent as the id query parameter, not used as a route segment.
        /// </summary>
        private readonly string SupportContentValue = "/mobile/support";
        /// <summary>
        /// TDCS segments. These routes have no MobileResource prefix and no API version segment.
        /// </summary>
        private readonly string TDCSResource = "tdcs";
        private readonly string PortalsResource = "portals";
        private readonly string InformResource = "inform";
        private readonly string PublicResource = "public";
        /// <summary>
        /// TDCS query names. PostAuthTDCSConfig sends the same data as JSON body properties
        /// instead.
        /// </summary>
        private readonly string ClientTypeParam = "clientType";
        private readonly string APIKeyParam = "apiKey";
        private readonly string DeviceIDParam = "deviceId";
        private readonly string AppVersionParam = "appVersion";
        private readonly string DeviceTypeParam = "deviceType";
        private readonly string OSVersionParam = "osVersion";

        /// <summary>
        /// The base class receives AppApiBaseUrl and the shared managers. The TDCS URL and the
        /// basic credentials are kept here for the TDCS helpers and UpdateBasicAuthHeader.
        /// </summary>
        public AppClient(IConfigurationManager configurationManager, IAuthenticationManager authenticationManager, IAppVersionManager appVersionManager, IDynamicConfigurationManager dynamicConfigurationManager) : base(configurationManager.AppApiBaseUrl, appVersionManager, authenticationManager)
        {
            _basicAuthUsername = configurationManager.AuthenticationBasicAuthUsername;
            _basicAuthPassword = configurationManager.AuthenticationBasicAuthPassword;
            _tdcsBaseUrl = configurationManager.TDCSApiBaseUrl;
            _authenticationManager = authenticationManager;
            _dynamicConfigurationManager = dynamicConfigurationManager;
        }

        /// <summary>
        /// Writes the session headers onto the client's default headers, so they go with every
        /// later request until RemoveAuthorizationHeader runs. The client header embeds
        /// CurrentAppVersion through ClientHeaderValue. Basic auth is applied next if it is
        /// configured. IsHeadersAdded is set last, so the flag is raised only after all the header
        /// writes have run without throwing.
        /// </summary>
        protected override void AddAuthorizationHeader()
        {
            Client.DefaultRequestHeaders.UpdateHeader(MobileTokenHeader, _authenticationManager.Token);
            Client.DefaultRequestHeaders.UpdateHeader(MobileTokenTimeHeader, _authenticationManager.TokenTime);
            Client.DefaultRequestHeaders.UpdateHeader(CookieHeader, CookieValue);
            Client.DefaultRequestHeaders.UpdateHeader(TokenHeader, TokenValue);
            Client.DefaultRequestHeaders.UpdateHeader(ClientHeader, string.Format(ClientHeaderValue, CurrentAppVersion));
            UpdateBasicAuthHeader();
            _authenticationManager.IsHeadersAdded = true;
        }

        /// <summary>
        /// Refreshes only the token-time header from the manager and leaves the token, cookie and
        /// client headers alone. This pairs with HandleResponse, which stores each new time in the
        /// manager but does not touch the client's headers.
        /// </summary>
        protected override void UpdateTokenTimeHeader()
        {
            Client.DefaultRequestHeaders.UpdateHeader(MobileTokenTimeHeader, _authenticationManager.TokenTime);
        }

        /// <summary>
        /// Removes the five named headers and clears Authorization, which drops the basic auth
        /// header too. Only the client changes here. Values held by the authentication manager stay
        /// as they are, so AddAuthorizationHeader can write them back later.
        /// </summary>
        protected override void RemoveAuthorizationHeader()
        {
            Client.DefaultRequestHeaders.Remove(MobileTokenHeader);
            Client.DefaultRequestHeaders.Remove(MobileTokenTimeHeader);
            Client.DefaultRequestHeaders.Authorization = null;
            Client.DefaultRequestHeaders.Remove(CookieHeader);
            Client.DefaultRequestHeaders.Remove(TokenHeader);
            Client.DefaultRequestHeaders.Remove(ClientHeader);
        }

        /// <summary>
        /// A non-empty token-time header on the response replaces the stored TokenTime; a missing
        /// or empty one keeps the previous value. The time is stored before base handling runs, so
        /// it is kept even if that handling throws on an error status.
        /// </summary>
        protected override Task<T> HandleResponse<T>(HttpResponseMessage response, bool shouldRedirect401, bool ignoreSessionToken = false)
        {
            var tokenTime = response.Headers.GetHeaderValue(MobileTokenTimeHeader);
            if (!string.IsNullOrEmpty(tokenTime))
            {
                _authenticationManager.TokenTime = tokenTime;
            }
            return base.HandleResponse<T>(response, shouldRedirect401, ignoreSessionToken);
        }

        #region Activation
        /// <summary>
        /// Segments run mobile, activation, version, activation, line id, activate, status.
        /// </summary>
        public Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId)
        {
            var status = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, lineId, ActivateResource, StatusResource);
            return GetAsync<LineActivationStatusDTO>(status);
        }

        /// <summary>
        /// Same path as the activate routes without the trailing action segments.
        /// UpdateActivationLine PUTs to this same path.
        /// </summary>
        public Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId)
        {
            var activateLine = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, lineId);
            return GetAsync<ActivationDetailsDTO>(activateLine);
        }

        /// <summary>
        /// retry goes through bool.ToString, so the value sent is "True" or "False" with a capital
        /// first letter.
        /// </summary>
        public Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry)
        {
            var activateLine = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, lineId, ActivateResource).AddQueryParam(RetryParam, retry.ToString());
            return PostAsync(activateLine, activationBody);
        }

        public Task UpdateActivationLine(string lineId, ActivationBody activationBody)
        {
            var updateActivateLine = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, lineId);
            return PutAsync(updateActivateLine, activationBody);
        }

        /// <summary>
        /// The ndel activation is a PUT with no body; the line id and trailing segments carry the
        /// whole request.
        /// </summary>
        public Task ActivateNdelLine(string lineId)
        {
            var activateNdelLine = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, lineId, ActivateResource, NdelResource);
            return PutAsync(activateNdelLine, null);
        }

        public Task<CarrierDTO> GetActivationCarriers()
        {
            var activationCarriersRoute = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, ActivationResource, CarriersResource);
            return GetAsync<CarrierDTO>(activationCarriersRoute);
        }

        /// <summary>
        /// The portTn query is joined onto the last segment by concatenation rather than through
        /// AddQueryParam. For example, portNumber 5551234 gives the segment
        /// eligibility?portTn=5551234.
        /// </summary>
        public Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber)
        {
            var activationPortingEligibilityRoute = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, PortingResource, EligibilityResource + "?portTn=" + portNumber);
            return GetAsync<PortingEligibilityDTO>(activationPortingEligibilityRoute);
        }

        /// <summary>
        /// Consent status is read from the activation service's orders path, keyed by order number
        /// rather than line id.
        /// </summary>
        public Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber)
        {
            var consentCaptureStatusRoute = BuildRoute(MobileResource, ActivationResource, FirstApiVersion, OrdersResource, orderNumber, ConsentResource, StatusResource);
            return GetAsync<ConsentCaptureStatusDTO>(consentCaptureStatusRoute);
        }
        #endregion

        #region Login
        /// <summary>
        /// The body's deviceId property carries last4imei. The mobile token and time headers are
        /// removed so the login does not carry an earlier session's token. Cookie and token headers
        /// are removed before being added again because HttpHeaders.Add appends a value instead of
        /// replacing it, so a second login would otherwise send them twice. The client header is
        /// left as it was.
        /// </summary>
        public Task<Authentication> CreateAuthentication(string username, string password, string last4imei)
        {
            var body = new
            {
                username,
                password,
                deviceId = last4imei
            };
            Client.DefaultRequestHeaders.Remove(MobileTokenHeader);
            Client.DefaultRequestHeaders.Remove(MobileTokenTimeHeader);
            Client.DefaultRequestHeaders.Remove(CookieHeader);
            Client.DefaultRequestHeaders.Remove(TokenHeader);
            Client.DefaultRequestHeaders.Add(CookieHeader, CookieValue);
            Client.DefaultRequestHeaders.Add(TokenHeader, TokenValue);
            UpdateBasicAuthHeader();
            var createAuthenticationRoute = BuildRoute(MobileResource, AuthResource, ThirdApiVersion, AuthenticateResource);
            return PostAsync<Authentication>(createAuthenticationRoute, body);
        }

        public Task<Profile> GetProfile()
        {
            var getProfileRoute = BuildRoute(MobileResource, AuthResource, FirstApiVersion, ProfileResource);
            return GetAsync<Profile>(getProfileRoute);
        }

        /// <summary>
        /// The flag is sent as a query parameter, "True" or "False" from bool.ToString, on a PUT
        /// with no body.
        /// </summary>
        public Task UpdateTermsAndConditions(bool hasAcceptedTermsAndConditions)
        {
            var updateTermsAndConditionsRoute = BuildRoute(MobileResource, AuthResource, FirstApiVersion, TermsResource).AddQueryParam(AcceptedTermsAndConditionsParam, hasAcceptedTermsAndConditions.ToString());
            return PutAsync(updateTermsAndConditionsRoute, null);
        }

        /// <summary>
        /// Passes three explicit flags (true, false, false) to GetAsync, while most calls here pass
        /// none.
        /// </summary>
        public Task<AppVersion> GetAppVersion()
        {
            var getAppVersionRoute = BuildRoute(MobileResource, AuthResource, FirstApiVersion, VersionResource);
            return GetAsync<AppVersion>(getAppVersionRoute, true, false, false);
        }
        #endregion

        #region Billing
        /// <summary>
        /// The current statement uses version two, while a statement by id in GetBillStatement uses
        /// version three.
        /// </summary>
        public Task<BillStatement> GetCurrentBillStatement()
        {
            var getCurrentStatementRoute = BuildRoute(MobileResource, BillingResource, SecondApiVersion, StatementsResource, CurrentBillStatementResource);
            return GetAsync<BillStatement>(getCurrentStatementRoute);
        }

        public Task<BillStatement> GetBillStatement(string statementID)
        {
            var getBillStatementRoute = BuildRoute(MobileResource, BillingResource, ThirdApiVersion, StatementsResource, statementID);
            return GetAsync<BillStatement>(getBillStatementRoute);
        }

        public Task<PlanUpgradeResponse> GetPlanUpgradeTransactionStatement(string statementID)
        {
            var getPlanUpgradeTransactionStatementRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, TransactionsResource, PlanUpgradesResource, statementID);
            return GetAsync<PlanUpgradeResponse>(getPlanUpgradeTransactionStatementRoute);
        }

        /// <summary>
        /// Differs from the obsolete method below only in using the second API version instead of
        /// the first.
        /// </summary>
        public Task<HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviews()
        {
            var getHistoricalStatementsRoute = BuildRoute(MobileResource, BillingResource, SecondApiVersion, StatementListResource);
            return GetAsync<HistoricBillStatementOverviewDTO>(getHistoricalStatementsRoute);
        }

        [System.Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviews instead.")]
        public Task<HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviews_Deprecated()
        {
            var getHistoricalStatementsRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, StatementListResource);
            return GetAsync<HistoricBillStatementOverviewDTO>(getHistoricalStatementsRoute);
        }

        /// <summary>
        /// Orders are read under billing here. GetShippingOrderByOrderNumber reads the same
        /// OrderDTO type under the customer resource.
        /// </summary>
        public Task<OrderSummariesDTO> GetOrdersList()
        {
            var getOrdersListRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, OrdersResource);
            return GetAsync<OrderSummariesDTO>(getOrdersListRoute);
        }

        public Task<OrderDTO> GetOrderByOrderNumber(string orderNumber)
        {
            var getOrdersListRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, OrdersResource, orderNumber);
            return GetAsync<OrderDTO>(getOrdersListRoute);
        }

        /// <summary>
        /// The route repeats BillingResource: billing, version, billing, payment, autopay, device
        /// id, onetime. The body holds only the amount property.
        /// </summary>
        public Task MakeOneTimePayment(string deviceId, decimal amount)
        {
            var makeOneTimePaymentRoute = BuildRoute(MobileResource, BillingResource, SecondApiVersion, BillingResource, PaymentResource, AutopayResource, deviceId, OneTimePaymentResource);
            var body = new
            {
                amount
            };
            return PostAsync(makeOneTimePaymentRoute, body);
        }

        public Task<ActivitySummaryDTO> GetActivitySummary()
        {
            var activitySummaryRoute = BuildRoute(MobileResource, BillingResource, SecondApiVersion, ActivityResource, SummaryResource);
            return GetAsync<ActivitySummaryDTO>(activitySummaryRoute);
        }
        #endregion

        #region Shipping
        public Task<OrderDTO> GetShippingOrderByOrderNumber(string orderNumber)
        {
            var getOrdersListRoute = BuildRoute(MobileResource, CustomerResource, FirstApiVersion, OrdersResource, orderNumber);
            return GetAsync<OrderDTO>(getOrdersListRoute);
        }
        #endregion

        #region Account
        /// <summary>
        /// The query string is interpolated into the last segment. A bool prints as "True" or
        /// "False", and activeStatus is inserted as given. For example, true and "ACTIVE" give
        /// devices?includeActivationDetails=True&amp;activeStatus=ACTIVE.
        /// </summary>
        public Task<DevicesDTO> GetDevices(bool includeActivationDetails, string activeStatus)
        {
            var getLinesRoute = BuildRoute(MobileResource, CustomerResource, SecondApiVersion, $"{DevicesResource}?includeActivationDetails={includeActivationDetails}&activeStatus={activeStatus}");
            return GetAsync<DevicesDTO>(getLinesRoute);
        }

        /// <summary>
        /// The device type is sent as its EnumMember value in upper case, followed by the plan id.
        /// </summary>
        public Task<InsurancePlanDTO> GetInsurancePlans(DeviceOSType deviceType, string planID)
        {
            var deviceOS = deviceType.GetAttribute<EnumMemberAttribute>().Value;
            var getInsurancePlansRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, InsurancePlanResource)
                .AddQueryParam(DeviceOSParam, deviceOS.ToUpper())
                .AddQueryParam(PlanIDParam, planID);
            return GetAsync<InsurancePlanDTO>(getInsurancePlansRoute);
        }

        /// <summary>
        /// The nickname is sent as the displayName query parameter of a PUT with no body, with the
        /// extra AddQueryParam flag set to true.
        /// </summary>
        public Task UpdateLineNickname(string lineId, string nickname)
        {
            var updateLineNicknameRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, LineResource, lineId, DisplayLineNicknameUpdateResource)
                .AddQueryParam(DisplayNameParam, nickname, true);
            return PutAsync(updateLineNicknameRoute, null);
        }

        /// <summary>
        /// The plan list and a single plan in GetPlan are read from version two. UpdatePlanType and
        /// CreatePlanCancellation write through version one.
        /// </summary>
        public Task<PlansDTO> GetPlansDTO()
        {
            var getPlansRoute = BuildRoute(MobileResource, AccountResource, SecondApiVersion, PlansResource);
            return GetAsync<PlansDTO>(getPlansRoute);
        }

        public Task<Plan> GetPlan(string lineId)
        {
            var getPlansRoute = BuildRoute(MobileResource, AccountResource, SecondApiVersion, PlansResource, lineId);
            return GetAsync<Plan>(getPlansRoute);
        }

        /// <summary>
        /// POSTs to the plan path of the line with a single body property, myplanType.
        /// </summary>
        public Task UpdatePlanType(string lineId, string type)
        {
            var updatePlansRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, PlansResource, lineId);
            var body = new
            {
                myplanType = type
            };
            return PostAsync(updatePlansRoute, body);
        }

        /// <summary>
        /// Cancellation is a POST with no body to the cancel segment under the line's plan.
        /// </summary>
        public Task CreatePlanCancellation(string lineId)
        {
            var createCancellationRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, PlansResource, lineId, CancelPlanResource);
            return PostAsync(createCancellationRoute, null);
        }

        public Task<AccountLineSummary> GetAccountLineSummary(string lineId)
        {
            var accountLineSummaryRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, LineResource, lineId, SummaryResource);
            return GetAsync<AccountLineSummary>(accountLineSummaryRoute);
        }
        #endregion

        #region Usage
        /// <summary>
        /// The offset becomes usageCycleOffset; the default 0 gives usageCycleOffset=0.
        /// </summary>
        public Task<UsageDTO> GetUsageSummaries(int offset = 0)
        {
            var getUsageRoute = BuildRoute(MobileResource, AccountResource, FirstApiVersion, UsageResource).AddQueryParam(UsageCycleOffsetParam, offset.ToString());
            return GetAsync<UsageDTO>(getUsageRoute);
        }

        /// <summary>
        /// Line details live under billing, while the usage summaries above live under account.
        /// Query parameters are added in order: cycle offset, upper-cased activity type, record
        /// offset and chunk size. For example, the defaults with paginationOffset 20 give
        /// recordOffset=20 and chunkSize=10.
        /// </summary>
        public Task<UsageDetailsDTO> GetUsageLineDetails(string lineId, RecordLogActivityType activityType, RecordLogPlanType planType, int chunkSize = 10, int paginationOffset = 0, int cycleOffset = 0)
        {
            var activityTypeString = activityType.GetAttribute<EnumMemberAttribute>().Value;
            var getUsageDetailsRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, UsageResource, lineId, DetailsResource)
                .AddQueryParam(UsageCycleOffsetParam, cycleOffset.ToString())
                .AddQueryParam(ActivityTypeParam, activityTypeString.ToUpper())
                .AddQueryParam(RecordOffsetParam, paginationOffset.ToString())
                .AddQueryParam(ChunkSizeParam, chunkSize.ToString());
            // All sends no planType parameter at all. Any other plan type adds its upper-cased
            // EnumMember value.
            if (planType != RecordLogPlanType.All)
            {
                var planTypeString = planType.GetAttribute<EnumMemberAttribute>().Value;
                getUsageDetailsRoute = getUsageDetailsRoute.AddQueryParam(PlanTypeParam, planTypeString.ToUpper());
            }
            return GetAsync<UsageDetailsDTO>(getUsageDetailsRoute);
        }

        /// <summary>
        /// Appends a summary segment after details and takes only the cycle offset, with no paging
        /// or type filters.
        /// </summary>
        public Task<UsageDetailsSummaryDTO> GetUsageLineDetailsSummary(string lineId, int cycleOffset = 0)
        {
            var getUsageDetailsSummaryRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, UsageResource, lineId, DetailsResource, SummaryResource)
               .AddQueryParam(UsageCycleOffsetParam, cycleOffset.ToString());
            return GetAsync<UsageDetailsSummaryDTO>(getUsageDetailsSummaryRoute);
        }
        #endregion

        #region Settings
        /// <summary>
        /// The flag is read on each call rather than stored, so the version follows whatever the
        /// manager returns at that moment.
        /// </summary>
        public Task<AccountSettings> GetAccountSettings()
        {
            var apiVersion = _dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.V2Settings) ? SecondApiVersion : FirstApiVersion;
            var route = BuildRoute(MobileResource, NotificationServiceResource, apiVersion, SettingsResource, AccountResource);
            return GetAsync<AccountSettings>(route);
        }

        /// <summary>
        /// Uses the same flag and path as GetAccountSettings, so reads and writes use the same
        /// version while the flag is unchanged.
        /// </summary>
        public Task UpdateAccountSettings(BaseAccountSettings accountSettings)
        {
            var apiVersion = _dynamicConfigurationManager.GetFeatureFlag(FeatureFlagType.V2Settings) ? SecondApiVersion : FirstApiVersion;
            var route = BuildRoute(MobileResource, NotificationServiceResource, apiVersion, SettingsResource, AccountResource);
            return PutAsync(route, accountSettings);
        }

        /// <summary>
        /// Requests a code for the contact; VerifyVerificationCode then posts the received value
        /// for the same contactGuid to the validate segment.
        /// </summary>
        public Task SendVerificationCode(string contactGuid, string verificationMethod)
        {
            var sendVerificationCodeRoute = BuildRoute(MobileResource, NotificationServiceResource, FirstApiVersion, ContactsResource, VerificationResource, SendResource);
            var body = new
            {
                contactGuid,
                verificationMethod
            };
            return PostAsync(sendVerificationCodeRoute, body);
        }

        public Task VerifyVerificationCode(string contactGuid, string verificationValue)
        {
            var validateVerificationCode = BuildRoute(MobileResource, NotificationServiceResource, FirstApiVersion, ContactsResource, VerificationResource, ValidateResource);
            var body = new
            {
                contactGuid,
                verificationValue
            };
            return PostAsync(validateVerificationCode, body);
        }

        /// <summary>
        /// Offers are read and written on the same opt-in-out path; UpdateMarketingSpecialOffers
        /// PUTs the whole object back.
        /// </summary>
        public Task<MarketingSpecialOffers> GetMarketingSpecialOffers()
        {
            var getMarketingSpecialOffersRoute = BuildRoute(MobileResource, NotificationServiceResource, FirstApiVersion, MarketingResource, OptInOutResource);
            return GetAsync<MarketingSpecialOffers>(getMarketingSpecialOffersRoute);
        }

        public Task UpdateMarketingSpecialOffers(MarketingSpecialOffers marketingSpecialOffers)
        {
            var updateMarketingSpecialOffersRoute = BuildRoute(MobileResource, NotificationServiceResource, FirstApiVersion, MarketingResource, OptInOutResource);
            return PutAsync(updateMarketingSpecialOffersRoute, marketingSpecialOffers);
        }
        #endregion

        #region Support
        /// <summary>
        /// Fetches CMS content whose id parameter is the fixed SupportContentValue.
        /// </summary>
        public Task<SupportOverviewDTO> GetSupportOverviewContent()
        {
            var getCmsSupportArticlesRoute = BuildRoute(MobileResource, CmsResource, FirstApiVersion, ContentResource).AddQueryParam(SupportContentParam, SupportContentValue);
            return GetAsync<SupportOverviewDTO>(getCmsSupportArticlesRoute);
        }

        /// <summary>
        /// The user's query is sent with a fixed contentType, so results are limited to
        /// support_article content.
        /// </summary>
        public Task<SupportSearchResult> GetSupportSearchResults(string query)
        {
            var getSupportSearchResultsRoute = BuildRoute(MobileResource, CmsResource, FirstApiVersion, ContentResource, SupportSearchResource)
                .AddQueryParam(SearchQueryParam, query)
                .AddQueryParam(SearchContentTypeParam, SearchArticleContentType);
            return GetAsync<SupportSearchResult>(getSupportSearchResultsRoute);
        }
        #endregion

        #region Countries
        /// <summary>
        /// Countries are looked up by name; FindInternationalRates then takes a country id on a
        /// sibling path that ends in rates twice.
        /// </summary>
        public Task<CountriesDTO> FindCountries(string countryName)
        {
            var getCountriesRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, RatesResource, InternationalResource, CountriesResource).AddQueryParam(CountryNameParam, countryName);
            return GetAsync<CountriesDTO>(getCountriesRoute);
        }

        public Task<InternationalRatesDTO> FindInternationalRates(string countryId)
        {
            var getRatesRoute = BuildRoute(MobileResource, BillingResource, FirstApiVersion, RatesResource, InternationalResource, RatesResource).AddQueryParam(CountryIdParam, countryId);
            return GetAsync<InternationalRatesDTO>(getRatesRoute);
        }
        #endregion

        #region TDCS
        /// <summary>
        /// The route has no mobile or version segment. It is joined to _tdcsBaseUrl by plain
        /// concatenation, so any separator must come from the configured URL or from BuildRoute.
        /// osName is sent as deviceType, and the client type as its GetValue string.
        /// </summary>
        public Task<TDCSConfig> GetTDCSConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey)
        {
            var tdcsConfigRoute = BuildRoute(TDCSResource, PublicResource, InformResource)
                .AddQueryParam(ClientTypeParam, clientType.GetValue())
                .AddQueryParam(DeviceIDParam, deviceId)
                .AddQueryParam(AppVersionParam, appVersion)
                .AddQueryParam(DeviceTypeParam, osName)
                .AddQueryParam(OSVersionParam, osVersion)
                .AddQueryParam(APIKeyParam, apiKey);
            return GetCustomUrlAsync<TDCSConfig>(_tdcsBaseUrl + tdcsConfigRoute);
        }

        /// <summary>
        /// Sends the same fields as GetTDCSConfig, but as a JSON body to the portals path.
        /// accountGuid fills both appId and identifier.
        /// </summary>
        public Task<TDCSConfig> PostAuthTDCSConfig(ClientType clientType, string deviceId, string appVersion, string osName, string osVersion, string apiKey, string accountGuid, string partnerType)
        {
            var body = new
            {
                clientType = clientType.GetValue(),
                deviceId,
                appVersion,
                deviceType = osName,
                osVersion,
                apiKey,
                appId = accountGuid,
                identifier = accountGuid,
                partnerType = partnerType
            };
            var tdcsPostConfigRoute = BuildRoute(TDCSResource, PortalsResource, InformResource);
            return PostCustomUrlAsync<TDCSConfig>(_tdcsBaseUrl + tdcsPostConfigRoute, body);
        }
        #endregion

        #region SELRANIA

        /// <summary>
        /// The session is obtained by a POST with no body to the selrania path under auth and read
        /// as AkanaSessionTokenResponseDTO.
        /// </summary>
        public Task<AkanaSessionTokenResponseDTO> GetSELRANIASession()
        {
            var route = BuildRoute(MobileResource, AuthResource, FirstApiVersion, SelraniaResource, SessionResource);
            return PostAsync<AkanaSessionTokenResponseDTO>(route, null);
        }

        #endregion

        #region Campaign

        /// <summary>
        /// Campaign routes start at CampaignResource with no mobile prefix, and this GET passes the
        /// flags false, true, true.
        /// </summary>
        public Task<CampaignsDTO> GetCampaigns()
        {
            var route = BuildRoute(CampaignResource, FirstApiVersion, CampaignsResource);

            return GetAsync<CampaignsDTO>(route, false, true, true);
        }

        /// <summary>
        /// PUTs the campaign response to the same route that GetCampaigns reads.
        /// </summary>
        public Task PutCampaign(CampaignsResponseDTO input)
        {
            var route = BuildRoute(CampaignResource, FirstApiVersion, CampaignsResource);

            return PutAsync(route, input);
        }


        #endregion

        /// <summary>
        /// Builds the HTTP Basic credential: "username:password" as UTF-8 bytes, then Base64. The
        /// header is stored on the manager and set as the client's Authorization. Both
        /// AddAuthorizationHeader and CreateAuthentication call it.
        /// </summary>
        private void UpdateBasicAuthHeader()
        {
            // If either credential is empty nothing changes, and any Authorization header already
            // on the client stays in place.
            if (!string.IsNullOrEmpty(_basicAuthUsername) && !string.IsNullOrEmpty(_basicAuthPassword))
            {
                var authString = Convert.ToBase64String(Encoding.UTF8.GetBytes($"{_basicAuthUsername}:{_basicAuthPassword}"));
                var basicAuthHeader = new AuthenticationHeaderValue(BasicScheme, authString);
                _authenticationManager.BasicAuthHeader = basicAuthHeader;
                Client.DefaultRequestHeaders.Authorization = basicAuthHeader;
            }
        }

        /// <summary>
        /// Calls HttpClient directly, so HandleResponse never sees the response and any new token
        /// time is not stored. The default headers are still sent, and HttpClient.GetByteArrayAsync
        /// throws HttpRequestException on a non-success status.
        /// </summary>
        public async Task<byte[]> GetByteArrayAsync(string url)
        {
            return await Client.GetByteArrayAsync(url);
        }
    }
}
