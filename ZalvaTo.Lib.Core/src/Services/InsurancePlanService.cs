/*
 * Asks the repository for insurance plans matching a plan id and device OS and returns the first,
 * or the default when none match.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Linq;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class InsurancePlanService : IInsurancePlanService
    {
        private IInsurancePlanRepository _insurancePlanRepository = DependencyContainer.Get<IInsurancePlanRepository>();

        public async Task<SMPPInfo> GetInsurancePlan(string planId, DeviceOSType deviceOS)
        {
            // When several plans match, the repository's order decides which one is returned.
            var plans = await _insurancePlanRepository.GetInsurancePlans(planId, deviceOS);
            return plans.FirstOrDefault();
        }
    }
}
