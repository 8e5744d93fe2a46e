using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Utils
{
    /// <summary>
    /// Membership is decided entirely by the plan-type lists in PlanTypeConstants; a type in
    /// neither list is neither plan kind.
    /// </summary>
    public static class PlanUtil
    {
        public static bool IsByTheGigPlan(this PlanType planType)
        {
            return PlanTypeConstants.GetAllBTGPlanTypes().Contains(planType);
        }

        public static bool IsUnlimitedPlan(PlanType planType)
        {
            return PlanTypeConstants.GetAllUTDPlanTypes().Contains(planType);
        }
    }
}
