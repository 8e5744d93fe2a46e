/*
 * Thin pass-through over the app client, for creating an authentication from username, password
 * and IMEI number and for requesting a session token. Neither call is cached, so each invocation
 * reaches the client.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class AuthenticationRepository : IAuthenticationRepository
    {
        private readonly IAppClient _appClient;

        public AuthenticationRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public Task<Authentication> CreateAuthentication(string username, string password, string imeiNumber)
        {
            return _appClient.CreateAuthentication(username, password, imeiNumber);
        }

        public Task<AkanaSessionTokenResponseDTO> GetSELRANIASession()
        {
            return _appClient.GetSELRANIASession();
        }
    }
}
