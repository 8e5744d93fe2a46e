/*
 * Usage contract for current and past cycle summaries, per-line usage and paged details, and
 * per-country summaries. InvalidateCache is synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IUsageService
    {
        Task<UsageSummary> GetCurrentCycleUsageSummary();
        Task<List<UsageSummary>> GetPastCycleUsageSummaries();
        Task<IList<Usage>> GetUsage(string lineId);
        /// <summary>
        /// Pages default to 10 records starting at offset 0. A cycle offset of 0 selects the
        /// current cycle, both here and in the summary call.
        /// </summary>
        Task<UsageDetails> GetUsageDetails(string lineId, RecordLogActivityType activityType, RecordLogPlanType planType, int chunkSize = 10, int paginationOffset = 0, int cycleOffset = 0);
        Task<List<SummaryDataByCountry>> GetUsageDetailsSummary(string lineId, UsagePlanType usagePlanType, int cycleOffset = 0);
        void InvalidateCache();
    }
}
