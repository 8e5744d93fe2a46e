/*
 * Shows a progress HUD, with an empty default message, and dismisses it.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IProgressHUDHandler
    {
        void ShowProgressHUD(string loadingMessage = "");
        void DismissProgressHUD();
    }
}
