/*
 * Passes the minimum supported version request straight to the app client with no caching, so
 * every call reaches the client.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class VersionRepository : IVersionRepository
    {
        private readonly IAppClient _appClient;

        public VersionRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }

        public Task<AppVersion> GetMinimumSupportedVersion()
        {
            return _appClient.GetAppVersion();
        }
    }
}
