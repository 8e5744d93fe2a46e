/*
 * Serves plan data from the session cache, fetching the plan list from the app client on a miss
 * and falling back to a built-in plan set when that call throws an ApiClientException. The name,
 * group, grouped copy text and sort order lookups each build their value from GetPlansDTO and
 * cache the result under their own key, so on a miss they read through the cached plan list rather
 * than the client. Per-line calls such as GetPlan, UpdatePlanType and GetAccountLineSummary go
 * straight to the client without caching.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class PlanRepository : IPlanRepository
    {
        private const string PlanKeyFormat = "PlanRepository:Plan:{0}";
        private const string PlansKeyFormat = "PlanRepository:Plans";
        private const string PlanNamesKeyFormat = "PlanRepository:PlanNames";
        private const string PlanGroupsKeyFormat = "PlanRepository:PlanGroups";
        private const string PlanGroupCopyTextKeyFormat = "PlanRepository:PlanGroupCopyText";
        private const string PlanGroupSortOrderKeyFormat = "PlanRepository:PlanGroupSortOrder";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;

        private readonly PlansDTO _plansDTO;

        public PlanRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;

            // Built once per repository; TryGetPlansEndpoint returns this set whenever the plans
            // endpoint fails with an ApiClientException.
            _plansDTO = PlansDTOConstants.GetPlansDTO();
        }

        public Task<PlansDTO> GetPlansDTO()
        {
            // The fetch delegate goes through TryGetPlansEndpoint, so a failed endpoint yields the
            // fallback set rather than an exception; if CreateDefaultExpirationOffset is null, the
            // offset passed is null.
            return _sessionCache.GetOrFetchObject(PlansKeyFormat, async () =>
            {
                return await TryGetPlansEndpoint();
            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<Plan> GetPlan(string lineId)
        {
            return _appClient.GetPlan(lineId);
        }

        public Task<Dictionary<PlanType, string>> GetAllDistinctPlanNames()
        {
            return _sessionCache.GetOrFetchObject(PlanNamesKeyFormat, async () =>
            {
                var dictionary = new Dictionary<PlanType, string>();
                var plans = await GetPlansDTO();

                // Distinct works on (Type, PlanCopyText) pairs, so a type can still appear more
                // than once with different texts, and the ContainsKey check below keeps the first
                // one. Example: (A, Basic), (A, Basic), (A, Basic Plus) give two pairs and the
                // result A → Basic. A null plans value leaves the dictionary empty.
                var groupedPlans = plans?.Plans.Select(p => new { p.Type, p.PlanCopyText }).Distinct();
                if (groupedPlans != null)
                {
                    foreach (var plan in groupedPlans)
                    {
                        if (!dictionary.ContainsKey(plan.Type.Value))
                        {
                            dictionary.Add(plan.Type.Value, plan.PlanCopyText);
                        }
                    }
                }

                return dictionary;
            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<Dictionary<string, List<PlanType>>> GetPlanGroups()
        {
            return _sessionCache.GetOrFetchObject(PlanGroupsKeyFormat, async () =>
            {
                var dictionary = new Dictionary<string, List<PlanType>>();

                var plans = (await GetPlansDTO())?.Plans;

                if (plans != null)
                {
                    foreach (var plan in plans)
                    {

                        // Builds group name → types in plan order, without removing repeats.
                        // Example: plans (G1, A), (G1, B), (G2, A) give G1 → [A, B] and G2 → [A];
                        // a second (G1, A) would make G1 → [A, B, A].
                        if (!dictionary.ContainsKey(plan.PlanGroup))
                        {
                            dictionary.Add(plan.PlanGroup,
                                new List<PlanType>() { plan.Type.Value });
                        }
                        else
                        {
                            //this because its dictionary of list
                            //and only way its not null is if existing
                            var newValue = dictionary.GetValue(plan.PlanGroup);

                            newValue.Add(plan.Type.Value);
                            dictionary[plan.PlanGroup] = newValue;
                        }

                    }
                }


                return dictionary;

            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<Dictionary<PlanType, string>> GetAllDistinctPlanGroupedCopyText()
        {
            return _sessionCache.GetOrFetchObject(PlanGroupCopyTextKeyFormat,async () =>
            {
                var dictionary = new Dictionary<PlanType, string>();
                var plans = await GetPlansDTO();

                // Same first-wins rule as GetAllDistinctPlanNames, but the text kept is
                // PlanGroupedCopyText.
                var groupedPlans = plans?.Plans.Select(p => new { p.Type, p.PlanGroupedCopyText }).Distinct();
                if (groupedPlans != null)
                {
                    foreach (var plan in groupedPlans)
                    {
                        if (!dictionary.ContainsKey(plan.Type.Value))
                        {
                            dictionary.Add(plan.Type.Value, plan.PlanGroupedCopyText);
                        }
                    }
                }

                return dictionary;
            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task UpdatePlanType(string lineId, string type)
        {
            return _appClient.UpdatePlanType(lineId, type);
        }

        public Task CreatePlanCancellation(string lineId)
        {
            return _appClient.CreatePlanCancellation(lineId);
        }

        public void InvalidateCachedPlan(string id)
        {
        }

        public Task<List<string>> GetPlanGroupSortOrder()
        {
            return _sessionCache.GetOrFetchObject(PlanGroupSortOrderKeyFormat, async () =>
            {
                var list = new List<string>();
                var plans = await GetPlansDTO();

                // Pairs are made distinct before ordering, so a group listed with two different
                // sort orders appears twice. OrderBy is stable, so groups with equal SortOrder
                // keep their order from the plan list. Example: (X, 2), (Y, 1), (X, 2) give [Y,
                // X].
                var orderedPlansGroups = plans?.Plans.Select(p =>
                        new {p.PlanGroup, p.SortOrder})
                    .Distinct().OrderBy(i => i.SortOrder).ToList();

                if (orderedPlansGroups != null)
                {
                    foreach (var plan in orderedPlansGroups)
                    {
                        list.Add(plan.PlanGroup);
                    }
                }

                return list;
            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<AccountLineSummary> GetAccountLineSummary(string lineId)
        {
            return _appClient.GetAccountLineSummary(lineId);
        }

        private async Task<PlansDTO> TryGetPlansEndpoint()
        {
            try
            {
                // Only ApiClientException is caught; any other exception from the client reaches
                // the caller of GetPlansDTO.
                return await _appClient.GetPlansDTO();
            }
            catch (Exceptions.ApiClientException _)
            {
                return _plansDTO;
            }
        }

        public void InvalidateCacheAccountLineSummary()
        {
            // Clears AccountLineSummary entries from the session cache by type;
            // GetAccountLineSummary itself reads straight from the client.
            _sessionCache.DeleteAll<AccountLineSummary>();
        }
    }
}
