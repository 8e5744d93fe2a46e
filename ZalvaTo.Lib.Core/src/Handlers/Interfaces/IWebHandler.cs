/*
 * Opens a url in a native web view controller.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IWebHandler
    {
        void ShowNativeWebViewController(string url);
    }
}
