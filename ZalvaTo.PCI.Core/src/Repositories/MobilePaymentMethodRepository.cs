using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.PCIInterfaces;
using ZalvaTo.PCI.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;

namespace ZalvaTo.PCI.Core.Repositories
{
	/// <summary>
	/// Provides access to the mobile payment resource.
	/// </summary>
	public class MobilePaymentMethodRepository : IMobilePaymentMethodRepository
	{
		private readonly string TAG = typeof(MobilePaymentMethodRepository).Name;

		private const string MobilePaymentMethodContentKey = "MobilePaymentMethodRepository:MobilePaymentMethods";

		private readonly ICacheProvider _cacheProvider;
		private readonly IPCIAppClient _appClient;
		private const string OTMPStatusKey = "MobilePaymentMethodRepository:OTMPStatus";

		/// <summary>
		/// Initializes a new instance of the <see cref="MobilePaymentMethodRepository" /> class.
		/// </summary>
		/// <param name="cacheProvider"> The cache provider of type <see cref="ICacheManager"/>.</param>
		/// <param name="appClient">The App Client of type <see cref="IPCIAppClient"/>.</param>
		public MobilePaymentMethodRepository(ICacheManager cacheProvider, IPCIAppClient appClient) {
			// Only the session cache is kept, so cached cards and status last at most one session.
			_cacheProvider = cacheProvider.SessionCache;
			_appClient = appClient;
		}

		/// <summary>
		/// Adds the payment method.
		/// </summary>
		/// <returns>A task representing the post.</returns>
		/// <param name="paymentMethod">The input for adding a new payment method of type <see cref="AddPaymentMethodDTO"/>.</param>
		public Task AddPaymentMethod(AddPaymentMethodDTO paymentMethod) {
			return _appClient.PostMobilePaymentMethod(paymentMethod);
		}

		/// <summary>
		/// Updates the payment method.
		/// </summary>
		/// <returns>A task representing the update.</returns>
		/// <param name="paymentMethod">The input for updating a payment method of type <see cref="UpdatePaymentMethodDTO"/>.</param>
		public Task UpdatePaymentMethod(UpdatePaymentMethodDTO paymentMethod) {
			return _appClient.PutMobilePaymentMethod(paymentMethod);
		}

		/// <summary>
		/// Makes a one-time mobile payment.
		/// </summary>
		public Task<OneTimePaymentResponse> MakeOTMP(OTMPBody input) {
			return _appClient.MakeOTMP(input);
		}

		/// <summary>
		/// Gets a list of payment methods on account.
		/// </summary>
		/// <returns>Payment methods on account.</returns>
		public Task<List<PaymentMethodDTO>> GetPaymentMethods() {
			// A cached list is returned without a server call until it expires or InvalidateCache
			// runs; callers must invalidate after add or update to see changes.
			return _cacheProvider.GetOrFetchObject(
				MobilePaymentMethodContentKey,
				async () => {
					var paymentMethods = await _appClient.GetMobilePaymentMethods();
					// Unavailable methods are dropped before caching, so nothing read through this
					// repository ever sees them.
					var availablePaymentMethods = paymentMethods.PaymentMethods.Where(paymentMethod => paymentMethod.Available).ToList();
					return availablePaymentMethods;
				},
				_cacheProvider.CreateDefaultExpirationOffset?.Invoke()
			);
		}

		/// <summary>
		/// Gets OTMP status
		/// </summary>
		public Task<OTMPStatus> GetOTMPStatus() {
			return _cacheProvider.GetOrFetchObject(
				OTMPStatusKey,
				async () => {
					var status = await _appClient.GetOTMPStatus();
					return status;
				},
				_cacheProvider.CreateShortExpirationOffset?.Invoke()
			);
		}

		public void InvalidateCache()
		{
			_cacheProvider.Delete<List<PaymentMethodDTO>>(MobilePaymentMethodContentKey);
		}

		public void InvalidateOTMPStatusCache()
		{
			_cacheProvider.Delete<OTMPStatus>(OTMPStatusKey);
		}
	}
}
