/*
 * Gets support overview content and search results for a query string.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface ISupportRepository
    {
        Task<SupportOverviewContent> GetSupportOverviewContent();

        Task<SupportSearchResult> GetSupportSearchResults(string query);
    }
}
