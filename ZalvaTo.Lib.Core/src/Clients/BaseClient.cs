/*
 * Base for typed HTTP API clients. Each request helper first adjusts the authorization headers
 * through abstract hooks. It then sends the call on one shared HttpClient and reports its duration
 * and outcome to analytics. Finally it passes the response to EnsureSuccess, which turns status
 * codes into exceptions, before deserializing the JSON body. Subclasses supply the header
 * handling, the authentication manager's token events call the add and remove hooks, and a handled
 * 401 also clears the session. Relative URLs are appended straight to the base address, while the
 * CustomUrl variants take a complete URL.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using ModernHttpClient;
using Newtonsoft.Json;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Exceptions;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;

namespace ZalvaTo.Lib.Core.Clients
{
    public abstract class BaseClient
    {
        /// <summary>
        /// Used as the source name in log entries.
        /// </summary>
        private static readonly string TAG = typeof(BaseClient).Name;
        private readonly string _baseAddress;
        private const string JsonContentType = "application/json";

        /// <summary>
        /// Header names and values for subclasses to use in their hook implementations;
        /// ClientHeaderValue is a format string whose {0} placeholder is filled before use.
        /// </summary>
        protected readonly string MobileTokenTimeHeader = "mobile-t";
        protected readonly string MobileTokenHeader = "token";
        protected readonly string ClientHeader = "XC-PORTAL-SOURCE-CLIENT";
        protected readonly string ClientHeaderValue = "ZalvaToNative@{0}";
        protected readonly string CookieHeader = "Cookie";
        protected readonly string CookieValue = "XSRF-TOKEN=123";
        protected readonly string TokenHeader = "X-XSRF-TOKEN";
        protected readonly string TokenValue = "123";
        protected readonly string BasicScheme = "Basic";
        /// <summary>
        /// Route segments for subclasses to combine with BuildRoute.
        /// </summary>
        protected readonly string FirstApiVersion = "v1";
        protected readonly string SecondApiVersion = "v2";
        protected readonly string ThirdApiVersion = "v3";

        /// <summary>
        /// Read once from the app version manager during construction; the same value goes into the
        /// User-Agent header.
        /// </summary>
        protected readonly string CurrentAppVersion;
        private readonly IAuthenticationManager _authenticationManager;
        /// <summary>
        /// Backing field for the lazily resolved AnalyticsManager property; the constructor does
        /// not set it.
        /// </summary>
        private IAnalyticsManager _analyticsManager;

        /// <summary>
        /// Subclass hooks. AddAuthorizationHeader runs when the manager raises OnTokenCreated.
        /// RemoveAuthorizationHeader runs on OnTokenRemoved, on a handled 401, and from
        /// HandleAuthorizationHeader. UpdateTokenTimeHeader runs before requests that are
        /// authenticated and already carry headers.
        /// </summary>
        protected abstract void AddAuthorizationHeader();
        protected abstract void UpdateTokenTimeHeader();
        protected abstract void RemoveAuthorizationHeader();

        protected BaseClient(string baseAddress, IAppVersionManager appVersionManager,
                             IAuthenticationManager authenticationManager = null)
        {
            _authenticationManager = authenticationManager;
            CurrentAppVersion = appVersionManager.CurrentAppVersion;

            // With automatic redirects off, a 3xx response reaches EnsureSuccess unchanged and,
            // not being 200, ends in ApiClientException.
            NativeMessageHandler nativeMessageHandler = new NativeMessageHandler()
            {
                AllowAutoRedirect = false
            };

            Client = new HttpClient(nativeMessageHandler);
            // Default headers go on every request this client sends, whichever helper sends it.
            Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(JsonContentType));
            Client.DefaultRequestHeaders.UserAgent.Add(new ProductInfoHeaderValue("ZalvaToNative", appVersionManager.CurrentAppVersion));
            // The token events drive the add and remove hooks, so header state follows the token
            // without each request having to check for it.
            _authenticationManager.OnTokenCreated += AddAuthorizationHeader;
            _authenticationManager.OnTokenRemoved += RemoveAuthorizationHeader;
            _baseAddress = baseAddress;
        }

        /// <summary>
        /// Resolved from DependencyContainer on first use rather than injected; if the container
        /// returns null, TrackCall skips reporting and the next access tries again.
        /// </summary>
        private IAnalyticsManager AnalyticsManager
        {
            get
            {
                if (_analyticsManager == null)
                {
                    _analyticsManager = DependencyContainer.Get<IAnalyticsManager>();
                }
                return _analyticsManager;
            }
            set => _analyticsManager = value;
        }

        /// <summary>
        /// One HttpClient serves every request from this instance; subclasses may replace it
        /// through the protected setter.
        /// </summary>
        public HttpClient Client { get; protected set; }

        /// <summary>
        /// The url is appended to the base address. With shouldRedirect401 false, a 401 is not
        /// thrown and its body is deserialized as TResponse. ignoreSessionToken skips header
        /// handling and keeps the session on a 401.
        /// </summary>
        protected async Task<TResponse> GetAsync<TResponse>(string url, bool allowAnonymous = false, bool shouldRedirect401 = true, bool ignoreSessionToken = false)
        {

            HandleAuthorizationHeader(allowAnonymous, ignoreSessionToken);
            var startTimestamp = DateTime.Now;
            HttpResponseMessage response = await Client.GetAsync(_baseAddress + url);

            TrackCall(response, startTimestamp);
            return await HandleResponse<TResponse>(response, shouldRedirect401, ignoreSessionToken);
        }

        /// <summary>
        /// PATCH offers no ignoreSessionToken option and returns no value; the status is still
        /// checked by EnsureSuccess.
        /// </summary>
        protected async Task PatchAsync(string url, HttpContent content, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            HandleAuthorizationHeader(allowAnonymous);
            var startTimestamp = DateTime.Now;
            HttpResponseMessage response = await Client.PatchAsync(new Uri(_baseAddress + url), content);

            TrackCall(response, startTimestamp);
            await EnsureSuccess(response, shouldRedirect401);
        }

        protected async Task PostAsync(string url, object requestObject, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            // GetPostResponse does not add the base address, so it is prefixed here.
            var response = await GetPostResponse(_baseAddress + url, requestObject, allowAnonymous);
            await EnsureSuccess(response, shouldRedirect401);
        }

        protected async Task<TResponse> PostAsync<TResponse>(string url, object requestObject, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            var response = await GetPostResponse(_baseAddress + url, requestObject, allowAnonymous);
            return await HandleResponse<TResponse>(response, shouldRedirect401);
        }

        /// <summary>
        /// Same as the typed PostAsync, but url is sent unchanged, so it must be a complete
        /// address.
        /// </summary>
        protected async Task<TResponse> PostCustomUrlAsync<TResponse>(string url, object requestObject, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            var response = await GetPostResponse(url, requestObject, allowAnonymous);
            return await HandleResponse<TResponse>(response, shouldRedirect401);
        }

        /// <summary>
        /// GET counterpart of PostCustomUrlAsync: the url is used as given, with the same 401 and
        /// session-token options as GetAsync.
        /// </summary>
        protected async Task<TResponse> GetCustomUrlAsync<TResponse>(string url, bool allowAnonymous = false,
            bool shouldRedirect401 = true, bool ignoreSessionToken = false)
        {
            HandleAuthorizationHeader(allowAnonymous, ignoreSessionToken);
            var startTimestamp = DateTime.Now;
            HttpResponseMessage response = await Client.GetAsync(url);

            TrackCall(response, startTimestamp);
            return await HandleResponse<TResponse>(response, shouldRedirect401, ignoreSessionToken);
        }

        /// <summary>
        /// Shared by the POST helpers: applies header handling, serializes requestObject with the
        /// shared settings, sends it to the url as given and tracks the call; the caller checks the
        /// status.
        /// </summary>
        private async Task<HttpResponseMessage> GetPostResponse(string url, object requestObject, bool allowAnonymous = false)
        {
            HandleAuthorizationHeader(allowAnonymous);
            var content = CreateStringContent(requestObject);
            var startTimestamp = DateTime.Now;
            var response = await Client.PostAsync(url, content);

            TrackCall(response, startTimestamp);
            return response;
        }

        /// <summary>
        /// Unlike the POST helpers, the PUT path prefixes the base address inside GetPutResponse,
        /// so callers pass a relative url.
        /// </summary>
        protected async Task<TResponse> PutAsync<TResponse>(string url, object requestObject, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            var response = await GetPutResponse(url, requestObject, allowAnonymous);
            return await HandleResponse<TResponse>(response, shouldRedirect401);
        }

        protected async Task PutAsync(string url, object requestObject, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            var response = await GetPutResponse(url, requestObject, allowAnonymous);
            await EnsureSuccess(response, shouldRedirect401);
        }

        private async Task<HttpResponseMessage> GetPutResponse(string url, object requestObject, bool allowAnonymous = false)
        {
            HandleAuthorizationHeader(allowAnonymous);
            var content = CreateStringContent(requestObject);

            var startTimestamp = DateTime.Now;
            var response = await Client.PutAsync(_baseAddress + url, content);

            TrackCall(response, startTimestamp);
            return response;
        }

        /// <summary>
        /// DELETE follows the same header and status rules as the other helpers and yields no body.
        /// </summary>
        protected async Task DeleteAsync(string url, bool allowAnonymous = false, bool shouldRedirect401 = true)
        {
            HandleAuthorizationHeader(allowAnonymous);

            var startTimestamp = DateTime.Now;
            HttpResponseMessage response = await Client.DeleteAsync(_baseAddress + url);

            TrackCall(response, startTimestamp);
            await EnsureSuccess(response, shouldRedirect401);
        }

        /// <summary>
        /// Any failure here, such as malformed JSON or a read error, is logged and becomes
        /// default(T), which is null for reference types. Callers of HandleResponse can therefore
        /// receive null for a 200 response.
        /// </summary>
        protected async Task<T> DeserializeContent<T>(HttpResponseMessage response)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(await response.Content.ReadAsStringAsync(), _jsonSerializerSettings);
            }
            catch (Exception e)
            {
                Logger.Error(TAG, "DeserializeContent() Failed: ", e);
                return default(T);
            }
        }

        /// <summary>
        /// Shared by reading and writing. Dates are handled as UTC when converted, but
        /// DateParseHandling.None keeps date-like strings as strings unless a property type or
        /// converter asks for a date. Null values are skipped in both directions.
        /// </summary>
        private static readonly JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings()
        {
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            DateParseHandling = DateParseHandling.None,
			NullValueHandling = NullValueHandling.Ignore
        };

        /// <summary>
        /// Because nulls are ignored, an object with Name null and Id 5 serializes as {"Id":5}; the
        /// body is UTF-8 with content type application/json.
        /// </summary>
        protected StringContent CreateStringContent(object content)
        {
            return new StringContent(JsonConvert.SerializeObject(content, _jsonSerializerSettings), Encoding.UTF8, JsonContentType);
        }

        /// <summary>
        /// Handle Authorization health of client. If headers are not added, the user is authenticated
        /// and allowAnonymous is true, remove Authorization header from client. Otherwise, if headers are
        /// added and the user is authenticated, update the token time header.
        /// </summary>
        /// <param name="allowAnonymous"></param>
        protected void HandleAuthorizationHeader(bool allowAnonymous, bool ignoreSessionToken = false)
        {
            // With ignoreSessionToken set, the headers stay exactly as they are for this request.
            if (ignoreSessionToken)
            {
                return;
            }

            // Worked cases: authenticated with headers added and allowAnonymous true only
            // refreshes the time header, because this first test needs headers to be absent. An
            // unauthenticated user gets no change either way.
            if ((!_authenticationManager.IsHeadersAdded && _authenticationManager.IsAuthenticated) && allowAnonymous)
            {
                RemoveAuthorizationHeader();
            }
            else if (_authenticationManager.IsHeadersAdded && _authenticationManager.IsAuthenticated)
            {
                UpdateTokenTimeHeader();
            }
        }

        /// <summary>
        /// Virtual so subclasses can change handling; the status check always runs before the body
        /// is deserialized.
        /// </summary>
        protected virtual async Task<T> HandleResponse<T>(HttpResponseMessage response, bool shouldRedirect401, bool ignoreSessionToken = false)
        {
            await EnsureSuccess(response, shouldRedirect401, ignoreSessionToken);
            return await DeserializeContent<T>(response);
        }

        private async Task EnsureSuccess(HttpResponseMessage response, bool shouldRedirect401, bool ignoreSessionToken = false)
        {
            // The body is parsed as an error message for every response, including 200, before the
            // status is examined; the result is only handed to the exceptions below.
            ApiClientErrorMessage errorMessage = await DeserializeContent<ApiClientErrorMessage>(response);

            switch (response.StatusCode)
            {
                // Only 200 returns here; other 2xx codes such as 201 or 204 reach the default
                // branch and throw ApiClientException.
                case System.Net.HttpStatusCode.OK:
                        return;
                case System.Net.HttpStatusCode.Unauthorized:
                    // With shouldRedirect401 false, the 401 falls through, EnsureSuccess returns
                    // normally, and HandleResponse deserializes the 401 body as the expected type.
                    if (shouldRedirect401)
                    {
                        // ignoreSessionToken keeps the session and headers in place on a 401, but
                        // the exception is still thrown.
                        if (!ignoreSessionToken)
                        {
                            _authenticationManager.RemoveSession();
                            RemoveAuthorizationHeader();
                        }

                        throw new ApiClientUnauthorizedException(response);
                    }
                    break;
                case System.Net.HttpStatusCode.NotFound:
                    throw new ApiClientNotFoundException(response, errorMessage);
                // 423 is matched by its numeric value through a cast.
                case (System.Net.HttpStatusCode)423:
                    throw new ApiClientLockedException(response, errorMessage);
                case System.Net.HttpStatusCode.BadRequest:
                    throw new ApiBadRequestException(response, errorMessage);
                default:
                    throw new ApiClientException(response, errorMessage);
            }
        }

        /// <summary>
        /// Joins segments with "/", e.g. ("v1", "plans", "42") gives "v1/plans/42". No leading
        /// slash is added, and the request helpers append the result directly to the base address.
        /// </summary>
        protected string BuildRoute(params string[] routes)
        {
            return string.Join("/", routes);
        }

        /// <summary>
        /// Called before the status check, so failed calls are reported before their exception is
        /// thrown. Duration is the wall-clock DateTime.Now difference truncated to whole
        /// milliseconds, e.g. 1.8 ms becomes 1. IsSuccessStatusCode counts any 2xx as success, so a
        /// 204 is tracked as a success even though EnsureSuccess rejects it.
        /// </summary>
        private void TrackCall(HttpResponseMessage response, DateTime startTimestamp)
        {
            var duration = DateTime.Now - startTimestamp;
            var analyticsData = ApiAnalyticsUtil.CreateAnalyticsData(response, (int)duration.TotalMilliseconds);
            var eventName = response.IsSuccessStatusCode ?
                Resources.AnalyticsConstants.EventNames.Api.GenericSuccess :
                Resources.AnalyticsConstants.EventNames.Api.GenericFail;
            AnalyticsManager?.TrackApi(eventName, analyticsData);
        }
    }
}
