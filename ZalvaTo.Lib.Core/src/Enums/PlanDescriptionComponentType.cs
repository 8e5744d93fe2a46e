/*
 * Which plan description is meant: plan details or change plan.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum PlanDescriptionComponentType
    {
        PlanDetailsDescription,
        ChangePlanDescription
    }
}
