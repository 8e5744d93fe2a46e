/*
 * Fetches the insurance plans for a plan ID and device OS through the app client and returns the
 * DTO's InsurancePlans list; nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class InsurancePlanRepository : IInsurancePlanRepository
    {
        IAppClient _appClient;

        public InsurancePlanRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public async Task<IList<SMPPInfo>> GetInsurancePlans(string planId, DeviceOSType deviceOS)
        {
            // The client takes the arguments in the opposite order, OS first and then plan ID.
            InsurancePlansDTO dto = await _appClient.GetInsurancePlans(deviceOS, planId);
            return dto.InsurancePlans;
        }
    }
}
