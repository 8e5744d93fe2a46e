/*
 * Sends the PCI payment calls to the app API through the base client's shared HTTP client, whose
 * default headers carry the auth values so that each request inherits them. The constructor
 * installs these headers once, and the two overrides below refresh or clear them later. Each
 * public method builds a route from the segment fields and passes it to a typed GET, POST or PUT
 * helper.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.PCI.Core.Clients.Interfaces;

namespace ZalvaTo.PCI.Core.Clients {
	public class PCIAppClient : BaseClient, IPCIAppClient {
		private readonly IAuthenticationManager _authenticationManager;
		/// <summary>
		/// These are route segments shared by the methods below, so changing one changes every
		/// route that uses it.
		/// </summary>
		private readonly string PaymentMethodResource = "mops";
		private readonly string OTMPPaymentsResource = "payments";
		private readonly string OTMPOneTimeResource = "onetime";
		private readonly string MobileResource = "mobile";
		private readonly string StatusResource = "status";
		private readonly string PaymentResource = "payment";
		private readonly string DigitalPaymentResource = "digital-payment";
		private readonly string KeyResource = "key";

		public PCIAppClient(IConfigurationManager configurationManager, IAuthenticationManager authenticationManager, IAppVersionManager appVersionManager)
			: base(configurationManager.AppApiBaseUrl, appVersionManager, authenticationManager) {

			_authenticationManager = authenticationManager;
			// The headers are set on the shared client here, so the token values read now stay on
			// every request until this method or the overrides below run again.
			AddAuthorizationHeader();
		}

		/// <summary>
		/// Adds the authorization headers.
		/// </summary>
		protected override void AddAuthorizationHeader()
		{
			Client.DefaultRequestHeaders.UpdateHeader(MobileTokenHeader, _authenticationManager.Token);
			Client.DefaultRequestHeaders.UpdateHeader(MobileTokenTimeHeader, _authenticationManager.TokenTime);
			Client.DefaultRequestHeaders.UpdateHeader(CookieHeader, CookieValue);
			Client.DefaultRequestHeaders.UpdateHeader(TokenHeader, TokenValue);
			Client.DefaultRequestHeaders.UpdateHeader(ClientHeader, string.Format(ClientHeaderValue, CurrentAppVersion));
			// Basic auth goes through the typed Authorization property rather than UpdateHeader,
			// so RemoveAuthorizationHeader clears it by setting it to null.
			Client.DefaultRequestHeaders.Authorization = _authenticationManager.BasicAuthHeader;
		}

		/// <summary>
		/// Updates the token time if the token has expired and a new one has been generated using the ServerTime response
		/// </summary>
		protected override void UpdateTokenTimeHeader()
		{
			// Only the time header is rewritten, and the token header keeps the value set earlier.
			Client.DefaultRequestHeaders.UpdateHeader(MobileTokenTimeHeader, _authenticationManager.TokenTime);
		}

		/// <summary>
		/// Removes the authorization headers.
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

		public Task<PaymentMethodsDTO> GetMobilePaymentMethods() {
			// Getting, posting and putting payment methods all use this one route, and only the
			// HTTP verb tells them apart.
			var url = BuildRoute(MobileResource, PaymentResource, FirstApiVersion, PaymentMethodResource);
			return GetAsync<PaymentMethodsDTO>(url);
		}

		public Task PostMobilePaymentMethod(AddPaymentMethodDTO encryptedMOP) {
			var url = BuildRoute(MobileResource, PaymentResource, FirstApiVersion, PaymentMethodResource);
			return PostAsync(url, encryptedMOP);
		}

		public Task PutMobilePaymentMethod(UpdatePaymentMethodDTO encryptedMOP) {
			var url = BuildRoute(MobileResource, PaymentResource, FirstApiVersion, PaymentMethodResource);
			return PutAsync(url, encryptedMOP);
		}

		public Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input) {
			var url = BuildRoute(MobileResource, PaymentResource, FirstApiVersion, OTMPPaymentsResource, OTMPOneTimeResource);
			return PostAsync<OneTimePaymentResponse>(url, input);
		}

		public Task<PCIKeyDTO> GetKey() {
			// The key route uses the digital-payment segment in place of payment.
			var url = BuildRoute(MobileResource, DigitalPaymentResource, FirstApiVersion, KeyResource);
			return GetAsync<PCIKeyDTO>(url);
		}

		public Task<OTMPStatus> GetOTMPStatus() {
			// This is the MakeOTMP route with the status segment appended.
			var url = BuildRoute(MobileResource, PaymentResource, FirstApiVersion, OTMPPaymentsResource, OTMPOneTimeResource, StatusResource);
			return GetAsync<OTMPStatus>(url);
		}
	}
}
