/*
 * Forwards a line nickname update to the line repository and returns its task unawaited, adding no
 * checks of its own.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class LineService : ILineService
    {
        private readonly ILineRepository _lineRepository = DependencyContainer.Get<ILineRepository>();

        public Task UpdateLineNickname(string lineId, string nickname)
        {
            return _lineRepository.UpdateLineNickname(lineId, nickname);
        }
    }
}
