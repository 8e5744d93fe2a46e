/*
 * Reads usage summaries, per-line usage details and per-country usage summaries from the app
 * client. Each result is cached in the session cache with the default expiration, under a key
 * built from the request arguments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class UsageRepository : IUsageRepository
    {
        private const string UsageSummariesKey = nameof(UsageRepository) + ":" + nameof(UsageSummariesKey);
        /// <summary>
        /// Placeholders are line id, activity type, plan type, cycle offset and pagination offset,
        /// in that order; chunk size is not part of the key.
        /// </summary>
        private const string UsageDetailsKey = nameof(UsageRepository) + ":" + nameof(UsageDetailsKey) + ":{0}:{1}:{2}:{3}:{4}";
        private const string UsageDetailsSummaryKey = nameof(UsageRepository) + ":" + nameof(UsageDetailsSummaryKey) + ":{0}:{1}:{2}";
        private readonly IAppClient _appClient;
        private readonly ICacheProvider _sessionCache;

        private readonly ICacheManager _cacheManager;

        public UsageRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _cacheManager = cacheManager;
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        /// <summary>
        /// A null list from the client is cached as an empty list.
        /// </summary>
        public Task<List<UsageSummary>> GetUsages()
        {
            return _sessionCache.GetOrFetchObject(
                UsageSummariesKey,
                async () => (await _appClient.GetUsageSummaries(0)).UsageSummaries ?? new List<UsageSummary>(),
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        public Task<List<UsageDetails>> GetUsageLineDetails(string lineId, RecordLogActivityType activityType, RecordLogPlanType planType, int chunkSize, int paginationOffset, int cycleOffset)
        {
            // Example: line "123", cycle offset 1 and pagination offset 20 give
            // "UsageRepository:UsageDetailsKey:123:<activity>:<plan>:1:20", so each page of each
            // cycle is cached on its own.
            var cacheKey = string.Format(UsageDetailsKey, lineId, activityType.ToString(), planType.ToString(), cycleOffset, paginationOffset);

            return _sessionCache.GetOrFetchObject(
                cacheKey,
                async () => (await _appClient.GetUsageLineDetails(lineId, activityType, planType, chunkSize, paginationOffset, cycleOffset)).CycleUsageDetails ?? new List<UsageDetails>(),
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        /// <summary>
        /// The client returns every plan for the line and cycle, and only the plan whose PlanType
        /// matches is kept.
        /// </summary>
        public Task<List<SummaryDataByCountry>> GetUsageLineDetailsSummary(string lineId, UsagePlanType planType, int cycleOffset)
        {
            var cacheKey = string.Format(UsageDetailsSummaryKey, lineId, planType, cycleOffset);

            return _sessionCache.GetOrFetchObject(
                cacheKey,
                async () =>
                {
                    var usageDetailsSummary = (await _appClient.GetUsageLineDetailsSummary(lineId, cycleOffset)).UsageDetailsSummary;

                    var summaryDataByCountry = new List<SummaryDataByCountry>();
                    // If several plans match, the last one wins; if none match, an empty list is
                    // cached.
                    foreach (var plan in usageDetailsSummary)
                    {
                        if (plan.PlanType == planType)
                        {
                            summaryDataByCountry = plan.SummaryDataByCountry.ToList();
                        }
                    }
                    return summaryDataByCountry;
                },
                _sessionCache.CreateDefaultExpirationOffset?.Invoke()
            );
        }

        /// <summary>
        /// Only the summaries and the per-country lists are removed; cached usage detail lists are
        /// left in the cache.
        /// </summary>
        public void InvalidateCachedUsageSummaries()
        {
            _sessionCache.Delete<List<UsageSummary>>(UsageSummariesKey);
            // The summary keys are formatted per line, plan type and cycle, so every cached
            // summary is dropped by type.
            _sessionCache.DeleteAll<List<SummaryDataByCountry>>();
        }
    }
}
