/*
 * Gives the app the plan catalogue and per-line plan operations, mostly by passing calls straight
 * to the plan repository. Two methods compute results from the catalogue: description components
 * are picked by component type, and plan cost also asks the billing service whether the user is
 * stand-alone. Both dependencies are resolved from DependencyContainer when the service is
 * constructed. The two write operations log a failure and rethrow it, so a caller sees either true
 * or an exception.
 */
using PhoneNumbers;
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class PlanService : IPlanService
    {
        private const string TAG = nameof(PlanService);
        private readonly IPlanRepository _planRepository = DependencyContainer.Get<IPlanRepository>();
        private readonly IBillingService _billingService = DependencyContainer.Get<IBillingService>();

        public async Task<PlansDTO> GetPlansDTO()
        {
            return await _planRepository.GetPlansDTO();
        }

        public async Task<Plan> GetPlan(string lineId)
        {
            return await _planRepository.GetPlan(lineId);
        }

        public void InvalidateCachedPlan(string lineId)
        {
            _planRepository.InvalidateCachedPlan(lineId);
        }

        public async Task<Dictionary<PlanType, string>> GetAllDistinctPlanNames()
        {
            return await _planRepository.GetAllDistinctPlanNames();
        }

        public async Task<Dictionary<string, List<PlanType>>> GetPlanGroups()
        {
            return await _planRepository.GetPlanGroups();
        }

        public async Task<Dictionary<PlanType, string>> GetAllDistinctPlanGroupedCopyText()
        {
            return await _planRepository.GetAllDistinctPlanGroupedCopyText();
        }

        /// <summary>
        /// The catalogue is fetched first and then searched by plan type. A null catalogue, a null
        /// plan list, a plan type that is not listed, or a component type outside the two handled
        /// cases all give null rather than an exception.
        /// </summary>
        public async Task<List<PlanDescriptionComponent>> GetPlanDescriptionComponents(PlanType planType, PlanDescriptionComponentType planDescriptionComponentType)
        {
            PlansDTO plansDTO = await _planRepository.GetPlansDTO();
            switch (planDescriptionComponentType)
            {
                case PlanDescriptionComponentType.PlanDetailsDescription:
                    return plansDTO?.Plans?.FirstOrDefault(p => p.Type == planType)?.PlanDetailsDescription;
                case PlanDescriptionComponentType.ChangePlanDescription:
                    return plansDTO?.Plans?.FirstOrDefault(p => p.Type == planType)?.ChangePlanDescription;
                default:
                    return null;
            }
        }

        public async Task<List<string>> GetPlanGroupSortOrder()
        {
            return await _planRepository.GetPlanGroupSortOrder();
        }

        public async Task<bool> UpdatePlanType(string lineId, PlanType type)
        {
            try
            {
                // The repository receives the EnumMember string attached to the enum value, not
                // the enum name. So adding a PlanType without that attribute changes what is sent.
                EnumMemberAttribute enumMemberAttribute = type.GetAttribute<EnumMemberAttribute>();

                // Reaching the return means the repository call completed without throwing. False
                // is never returned: any error goes through the catch block.
                await _planRepository.UpdatePlanType(lineId, enumMemberAttribute.Value);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "UpdatePlanType Failed: ", ex);
                throw ex;
            }
        }

        public async Task<bool> CancelPlanChange(string lineId)
        {
            try
            {
                await _planRepository.CreatePlanCancellation(lineId);

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(TAG, "CancelPlanChange Failed: ", ex);
                throw ex;
            }
        }

        public async Task<AccountLineSummary> GetAccountLineSummary(string lineId)
        {
            return await _planRepository.GetAccountLineSummary(lineId);
        }

        /// <summary>
        /// Bundled users pay PlanBundledCost and stand-alone users pay PlanCost.
        /// </summary>
        public async Task<int> GetPlanCost(PlanType planType)
        {
            bool isSingle = await _billingService.IsStandAloneUser();

            PlansDTO plansDTO = await _planRepository.GetPlansDTO();

            // Callers must pass a plan type that exists in the catalogue. If none matches, the
            // selected cost is null and the int cast throws InvalidOperationException.
            PlanInfo plan = plansDTO?.Plans?.FirstOrDefault(p => p.Type == planType);

            // For example, with isSingle false and a plan whose PlanBundledCost is 20 and PlanCost
            // is 30, the result is 20.
            return (int)(!isSingle ? plan?.PlanBundledCost : plan?.PlanCost);
        }
    }
}
