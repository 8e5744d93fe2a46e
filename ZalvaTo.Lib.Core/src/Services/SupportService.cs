/*
 * Fetches help content for the support screens. The overview content and the search results for a
 * query come straight from the support repository, with no processing in between.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Services.Interfaces;
using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Services
{
    public class SupportService : ISupportService
    {
        private readonly ISupportRepository _supportRepository = DependencyContainer.Get<ISupportRepository>();

        public Task<SupportOverviewContent> GetSupportOverviewContent()
        {
            return _supportRepository.GetSupportOverviewContent();
        }

        public Task<SupportSearchResult> GetSupportSearchResults(string query)
        {
            return _supportRepository.GetSupportSearchResults(query);
        }
    }
}
