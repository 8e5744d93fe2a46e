/*
 * Presents usage data from the usage repository. Summaries are taken in the order the repository
 * gives them, and the first one counts as the current cycle. Each summary's line usages are
 * re-sorted by line name before use. A legacy view turns summaries into per-line Usage records.
 * Detail queries pass their paging and cycle offsets straight through.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class UsageService : IUsageService
    {
        private readonly IUsageRepository _usageRepository = DependencyContainer.Get<IUsageRepository>();

        public async Task<UsageSummary> GetCurrentCycleUsageSummary()
        {
            List<UsageSummary> usages = await GetUsageSummaries();
            // An empty summary list gives null here and an empty list from
            // GetPastCycleUsageSummaries.
            return usages.FirstOrDefault();
        }

        public async Task<List<UsageSummary>> GetPastCycleUsageSummaries()
        {
            List<UsageSummary> usages = await GetUsageSummaries();
            return usages.Skip(1).ToList();
        }

        // This method is for Legacy reasons which returns usage and collections usage only
        public async Task<IList<Usage>> GetUsage(string lineId)
        {
            List<UsageSummary> usagesSummaries = await GetUsageSummaries();

            List<Usage> usagesDefinitiveList = new List<Usage>();

            // going over the Usage Summaries list and only filtering specific Line id, then adding it the Usages List
            usagesSummaries.FindAll(summary => summary.LineUsages != null && summary.LineUsages.Any(lineUsage => lineUsage.LineId == lineId)).ForEach(usageSummary =>
            {
                usagesDefinitiveList.Add(new Usage
                {
                    CycleStartDate = usageSummary.CycleStartDate,
                    CycleEndDate = usageSummary.CycleEndDate,
                    LineUsage = usageSummary.LineUsages.First(lineUsage => lineUsage.LineId == lineId)
                });
            });

            return usagesDefinitiveList;
        }

        public async Task<UsageDetails> GetUsageDetails(string lineId, RecordLogActivityType activityType, RecordLogPlanType planType, int chunkSize = 10, int paginationOffset = 0, int cycleOffset = 0)
        {
            // Only the first response is used; an empty sequence gives null.
            IEnumerable<UsageDetails> responses = await _usageRepository.GetUsageLineDetails(lineId, activityType, planType, chunkSize, paginationOffset, cycleOffset);

            return responses.FirstOrDefault();
        }

        public async Task<List<SummaryDataByCountry>> GetUsageDetailsSummary(string lineId, UsagePlanType usagePlanType, int cycleOffset = 0)
        {
            return await _usageRepository.GetUsageLineDetailsSummary(lineId, usagePlanType, cycleOffset);
        }

        public void InvalidateCache()
        {
            _usageRepository.InvalidateCachedUsageSummaries();
        }

        private async Task<List<UsageSummary>> GetUsageSummaries()
        {
            // The summary objects the repository returned are changed in place: their LineUsages
            // lists are replaced with sorted copies.
            List<UsageSummary> usageSummaries = await _usageRepository.GetUsages();
            List<UsageSummary> orderedUsageSummaries = new List<UsageSummary>();

            foreach (UsageSummary usageSummary in usageSummaries)
            {
                // Null or empty line usage lists are left as they are, but the summary is still
                // kept.
                if (usageSummary.LineUsages != null && usageSummary.LineUsages.Count > 0)
                {
                    usageSummary.LineUsages = usageSummary.LineUsages.OrderBy(lineUsage => lineUsage.LineName).ToList();
                }
                orderedUsageSummaries.Add(usageSummary);
            }
            return orderedUsageSummaries;
        }
    }
}
