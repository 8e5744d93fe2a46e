/*
 * Gets insurance plans as SMPPInfo entries for a plan id and a device OS type.
 */
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IInsurancePlanRepository
    {
        Task<IList<SMPPInfo>> GetInsurancePlans(string planId, DeviceOSType deviceOS);
    }
}
