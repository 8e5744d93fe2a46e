/*
 * Creates an authentication from username, password and IMEI number, and fetches a SELRANIA
 * session token response.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IAuthenticationRepository
    {
        Task<Authentication> CreateAuthentication(string username, string password, string imeiNumber);

        Task<AkanaSessionTokenResponseDTO> GetSELRANIASession();
    }
}
