using System;
using ZalvaTo.Lib.Core.Constants;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Extensions;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Resources;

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

        public static bool IsPendingPlanChange(Plan plan)
        {
            return plan?.IsPendingPlanChange ?? false;
        }

        /// <summary>
        /// A by-the-gig plan is priced per GB of data, any other plan by its monthly cost.
        /// </summary>
        public static string DeterminePlanPriceText(Plan plan)
        {
            return IsByTheGigPlan(plan.Type)
                ? $"{LocalizedStrings.DollarSign}{((double)plan.PricePerData).ToDoubleWithDecimalPoints(2)}/{LocalizedStrings.Gb}"
                : $"{LocalizedStrings.DollarSign}{((double)plan.Cost).ToDoubleWithDecimalPoints(2)}";
        }

        public static string DeterminePlanPriceAccessibilityText(Plan plan)
        {
            return IsByTheGigPlan(plan.Type)
                ? string.Format(LocalizedStrings.Plan_ByTheGigPriceAccessibilityFormat, ((double)plan.PricePerData).ToDoubleWithDecimalPoints(2))
                : string.Format(LocalizedStrings.Plan_UnlimitedPriceAccessibilityFormat, ((double)plan.Cost).ToDoubleWithDecimalPoints(2));
        }

        /// <summary>
        /// While the active plan is locked by a pending switch, the other plans say so instead of
        /// their description.
        /// </summary>
        public static string DeterminePlanDetailsText(Plan plan, bool isCurrentPlan, bool isActivePlanLocked, DateTime nextCycleStartDate)
        {
            return !isCurrentPlan && isActivePlanLocked ? LocalizedStrings.Plan_Switch_Pending : plan.Description;
        }
    }
}
