/*
 * Declares an asynchronous call that opens a chat and a synchronous call that clears the SELRANIA
 * session.
 */
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IASAPPManager
    {
        Task OpenChat();
        void ClearSELRANIASession();
    }
}
