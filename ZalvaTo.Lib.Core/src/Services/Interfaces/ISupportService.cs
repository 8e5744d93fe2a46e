/*
 * Loads the support overview content and search results for a query string.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    /// <summary>
    /// Both calls are asynchronous and return model objects.
    /// </summary>
    public interface ISupportService
    {
        Task<SupportOverviewContent> GetSupportOverviewContent();
        Task<SupportSearchResult> GetSupportSearchResults(string query);
    }
}
