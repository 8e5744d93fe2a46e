/*
 * Wraps the app client's line-activation calls, putting the reads for activation status,
 * activation details, carriers and consent-capture status behind the session cache. Activation,
 * update and porting-eligibility calls go straight to the client. Cached reads are keyed per line
 * ID or order number, so each ID has its own entry. The two Invalidate methods let callers clear
 * those entries by type after a change.
 */
using System;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class ActivationRepository : IActivationRepository
    {
        /// <summary>
        /// Format strings for per-ID cache keys, where the {0} slot takes the line ID or order
        /// number; line "42" gives "activationRepository:lineActivationStatus:42".
        /// </summary>
        private const string _lineActivationDetailsKey = "activationRepository:lineActivationDetails:{0}";
        private const string _lineActivationStatusKey = "activationRepository:lineActivationStatus:{0}";
        private const string _consentCaptureStatusKey = "activationRepository:consentCaptureStatus:{0}";
        private const string _carriersKey = "activationRepository:carriersKey";

        private readonly IAppClient _appClient;
        /// <summary>
        /// Session cache taken from the cache manager in the constructor; every cached read in this
        /// class goes through it.
        /// </summary>
        private readonly Providers.Interfaces.ICacheProvider _sessionCache;

        public ActivationRepository(IAppClient appClient, ICacheManager cacheManager)
        {
            _appClient = appClient;
            _sessionCache = cacheManager.SessionCache;
        }

        public Task<LineActivationStatusDTO> GetLineActivationStatus(string lineId)
        {
            string cacheKey = string.Format(_lineActivationStatusKey, lineId);
            // The client call sits in a lambda handed to the cache, not made directly here. The
            // expiration offset comes from the cache's default-offset delegate and is null when
            // that delegate is not set.
            return _sessionCache.GetOrFetchObject(cacheKey, async () => await _appClient.GetLineActivationStatus(lineId), _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<ActivationDetailsDTO> GetActivationDetailsByLineID(string lineId)
        {
            string cacheKey = string.Format(_lineActivationDetailsKey, lineId);
            return _sessionCache.GetOrFetchObject(cacheKey, async () => await _appClient.GetActivationDetailsByLineID(lineId), _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task ActivateLine(string lineId, ActivateLineBody activationBody, bool retry)
        {
            // Not cached; the retry flag is passed through unchanged.
            return _appClient.ActivateLine(lineId, activationBody, retry);
        }

        public Task ActivateNdelLine(string lineId)
        {
            return _appClient.ActivateNdelLine(lineId);
        }

        public Task UpdateActivationLine(string lineId, ActivationBody activationBody)
        {
            return _appClient.UpdateActivationLine(lineId, activationBody);
        }

        public Task<CarrierDTO> GetActivationCarriers()
        {
            return _sessionCache.GetOrFetchObject(_carriersKey, async () => await _appClient.GetActivationCarriers(), _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<PortingEligibilityDTO> GetActivationPortingEligibility(string portNumber)
        {
            return _appClient.GetActivationPortingEligibility(portNumber);
        }
        public Task<ConsentCaptureStatusDTO> GetConsentCaptureStatus(string orderNumber)
        {
            string cacheKey = string.Format(_consentCaptureStatusKey, orderNumber);
            return _sessionCache.GetOrFetchObject(cacheKey, async () => await _appClient.GetConsentCaptureStatus(orderNumber), _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public void InvalidateCache()
        {
            // Clears the per-line details and status entries by type. Carriers and consent-capture
            // entries stay in place; consent-capture status has its own method below.
            _sessionCache.DeleteAll<ActivationDetailsDTO>();
            _sessionCache.DeleteAll<LineActivationStatusDTO>();
        }

        public void InvalidateConsentCaptureStatusCache()
        {
            _sessionCache.DeleteAll<ConsentCaptureStatusDTO>();
        }

    }
}
