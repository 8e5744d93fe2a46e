/*
 * Protection kind with None as value 0. The other three members mirror InsuranceType's members.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ProtectionPlanType
    {
        None,
        ProtectionPlan,
        ServiceContract,
        Insurance
    }
}
