/*
 * Provides usage data: summaries, paged line details and a per-country summary, with cache
 * invalidation for summaries.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IUsageRepository
    {
        Task<List<UsageSummary>> GetUsages();

        /// <summary>
        /// Filters by activity and plan type and takes a chunk size and two int offsets.
        /// cycleOffset also appears on the per-country summary call.
        /// </summary>
        Task<List<UsageDetails>> GetUsageLineDetails(
            string lineId,
            RecordLogActivityType activityType,
            RecordLogPlanType planType,
            int chunkSize,
            int paginationOffset,
            int cycleOffset
        );

        Task<List<SummaryDataByCountry>> GetUsageLineDetailsSummary(string lineId, UsagePlanType usagePlanType, int cycleOffset);

        void InvalidateCachedUsageSummaries();
    }
}
