/*
 * Plan contract for the plan catalogue, plan names, groups and their sort order, description
 * components and costs, per-line plans and plan changes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IPlanService
    {
        Task<PlansDTO> GetPlansDTO();
        Task<Dictionary<PlanType, string>> GetAllDistinctPlanNames();
        /// <summary>
        /// Changing or cancelling a plan returns a bool rather than throwing, so callers must check
        /// it.
        /// </summary>
        Task<bool> UpdatePlanType(string lineId, PlanType type);
        Task<bool> CancelPlanChange(string lineId);
        Task<Dictionary<string, List<PlanType>>> GetPlanGroups();
        Task<Dictionary<PlanType, string>> GetAllDistinctPlanGroupedCopyText();
        Task<List<string>> GetPlanGroupSortOrder();
        Task<Plan> GetPlan(string lineId);
        Task<List<PlanDescriptionComponent>> GetPlanDescriptionComponents(PlanType planType, PlanDescriptionComponentType planDescriptionComponentType);
        /// <summary>
        /// Synchronous and keyed by line, so callers can drop one cached plan before GetPlan is
        /// called again.
        /// </summary>
        void InvalidateCachedPlan(string lineId);
        Task<AccountLineSummary> GetAccountLineSummary(string lineId);
        /// <summary>
        /// The cost comes back as an int, not a decimal.
        /// </summary>
        Task<int> GetPlanCost(PlanType planType);
    }
}
