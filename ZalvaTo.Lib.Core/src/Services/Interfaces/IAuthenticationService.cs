/*
 * Authenticates with credentials and an optional IMEI, and separately returns a SELRANIA session
 * string.
 */
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IAuthenticationService
    {
        Task Authenticate(string username, string password, bool rememberMe = false, string imeiNumber = null);
        Task<string> GetSELRANIASession();
    }
}
