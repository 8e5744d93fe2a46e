/*
 * Load state of a view model: not started, working, done or failed.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum ViewModelStatus
    {
        NotStarted,
        Working,
        Done,
        Failed
    }
}
