/*
 * Progress of a flow step, as reported by IStep.Status.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum StepStatus
    {
        NotStarted,
        InProcess,
        Complete,
        Failure,
        Retry
    }
}
