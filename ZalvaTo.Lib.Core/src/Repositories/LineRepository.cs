/*
 * Sends a line nickname update straight to the app client and returns its task; no cache is read
 * or cleared here.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.DTOs;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class LineRepository : ILineRepository
    {
        private readonly IAppClient _appClient;

        public LineRepository(IAppClient appClient)
        {
            _appClient = appClient;
        }
        public Task UpdateLineNickname(string lineId, string nickname)
        {
            return _appClient.UpdateLineNickname(lineId, nickname);
        }
    }
}
