/*
 * Starts and ends the pull-to-refresh animation.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IPullToRefreshHandler
    {
        void StartPullToRefreshAnimation();
        void EndPullToRefreshAnimation();
    }
}
