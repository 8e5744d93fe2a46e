/*
 * Provides plan data access: a plans DTO, a plan per line, name and group lookups, plan type
 * updates, cancellation and account line summaries, with two cache invalidations.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IPlanRepository
    {
        Task<PlansDTO> GetPlansDTO();

        Task<Plan> GetPlan(string lineId);

        /// <summary>
        /// Distinct names and grouped copy text are keyed by PlanType, groups map a string to
        /// PlanType lists, and sort order is a plain string list.
        /// </summary>
        Task<Dictionary<PlanType, string>> GetAllDistinctPlanNames();

        Task<Dictionary<string, List<PlanType>>> GetPlanGroups();

        Task<Dictionary<PlanType, string>> GetAllDistinctPlanGroupedCopyText();

        Task<List<string>> GetPlanGroupSortOrder();

        Task UpdatePlanType(string lineId, string type);

        /// <summary>
        /// InvalidateCachedPlan targets one id, while InvalidateCacheAccountLineSummary takes no
        /// argument.
        /// </summary>
        void InvalidateCachedPlan(string id);

        Task CreatePlanCancellation(string lineId);

        Task<AccountLineSummary> GetAccountLineSummary(string lineId);

        void InvalidateCacheAccountLineSummary();
    }
}
