/*
 * Dials using the given url string.
 */
namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IDialerHandler
    {
        void OnDial(string url);
    }
}
