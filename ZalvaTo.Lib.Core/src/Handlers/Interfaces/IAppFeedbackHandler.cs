/*
 * Opens feedback either outside the app or in-app.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IAppFeedbackHandler
    {
        void NavigateToExternalAppFeedback();
        void NavigateToInAppFeedback();
    }
}
