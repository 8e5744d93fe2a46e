/*
 * Opens the chat.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IChatHandler
    {
        void OpenChat();
    }
}
