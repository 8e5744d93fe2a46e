/*
 * Returns insurance plan information for a plan ID and the device OS type.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IInsurancePlanService
    {
        Task<SMPPInfo> GetInsurancePlan(string planId, DeviceOSType deviceOS);
    }
}
