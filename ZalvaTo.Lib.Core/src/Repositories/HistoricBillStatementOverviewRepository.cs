/*
 * Caches historic bill statement overviews in the session cache under two fixed keys, one for the
 * current DTO call and one for the deprecated list call. The two methods use separate keys and
 * cached types, so they never share an entry. InvalidateCache removes only the DTO entry.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class HistoricBillStatementOverviewRepository : IHistoricBillStatementOverviewRepository
    {
        private const string HistoricStatementOverviewsKey = "HistoricStatementOverviewRepository:HistoricStatementOverviews";
        private const string HistoricStatementOverviewDTOKey = "HistoricStatementOverviewRepository:HistoricStatementOverviewDTO";
        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;

        public HistoricBillStatementOverviewRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        public Task<HistoricBillStatementOverviewDTO> GetHistoricBillStatementOverviewDTO()
        {
            // One fixed key with no ID in it, so every call through this session cache reads the
            // same overview DTO entry.
            return _sessionCache.GetOrFetchObject(
                    HistoricStatementOverviewDTOKey,
                    async () => await _appClient.GetHistoricBillStatementOverviews(),
                    _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        public void InvalidateCache()
        {
            _sessionCache.Delete<HistoricBillStatementOverviewDTO>(HistoricStatementOverviewDTOKey);
        }

        [Obsolete("GetHistoricBillStatementOverviews_Deprecated is deprecated. Please use GetHistoricBillStatementOverviewDTO instead.")]
        public Task<IList<HistoricBillStatementOverview>> GetHistoricBillStatementOverviews_Deprecated()
        {
            // Caches the unwrapped StatementOverviews list rather than the DTO, under a key
            // distinct from the DTO key; InvalidateCache does not delete this entry.
            return _sessionCache.GetOrFetchObject(
                HistoricStatementOverviewsKey,
                async () =>
                {
                    HistoricBillStatementOverviewListDTO dto = await _appClient.GetHistoricBillStatementOverviews_Deprecated();
                    return dto.StatementOverviews;
                },
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }
    }
}
