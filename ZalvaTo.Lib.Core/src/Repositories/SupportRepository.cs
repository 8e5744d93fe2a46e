/*
 * Builds the support overview from the client's grouped content and caches it in the session
 * cache, while search results are fetched from the client on each call. Each group is sorted by
 * its type into articles or categories.
 */
using System.Linq;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Clients.Interfaces;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Repositories.Interfaces;
using ZalvaTo.Lib.Core.Helpers;
using ZalvaTo.Lib.Core.DTOs;

namespace ZalvaTo.Lib.Core.Repositories
{
    public class SupportRepository : ISupportRepository
    {
        private const string SupportOverviewContentKey = "SupportRepository:SupportOverviewContent";

        private readonly ICacheProvider _sessionCache;
        private readonly IAppClient _appClient;
        private readonly string TAG = typeof(SupportRepository).Name;

        public SupportRepository(ICacheManager cacheManager, IAppClient appClient)
        {
            _sessionCache = cacheManager.SessionCache;
            _appClient = appClient;
        }

        public Task<SupportOverviewContent> GetSupportOverviewContent()
        {
            return _sessionCache.GetOrFetchObject(SupportOverviewContentKey, async () =>
            {
                var content = await _appClient.GetSupportOverviewContent();

                var supportOverviewContent = new SupportOverviewContent();

                // Each group's Values are cast to the element type for its GroupType, so a value
                // of another type makes Cast throw while the list is built. If two groups share a
                // type, the later one replaces the earlier list; a type with no group leaves that
                // property at its default.
                foreach (var group in content.Content.Groups)
                {
                    switch (group.Type)
                    {
                        case GroupType.Article:
                            supportOverviewContent.SupportArticles = group.Values.Cast<SupportArticle>().ToList();
                            break;
                        case GroupType.Category:
                            supportOverviewContent.SupportCategories = group.Values.Cast<SupportCategory>().ToList();
                            break;
                        default:
                            // Unknown group types are logged and skipped rather than failing the
                            // whole overview.
                            Logger.Warn(TAG, "found unknown group type: " + group.Type.ToString());
                            break;
                    }
                }

                return supportOverviewContent;

            }, _sessionCache.CreateDefaultExpirationOffset?.Invoke());
        }

        public Task<SupportSearchResult> GetSupportSearchResults(string query)
        {
            return _appClient.GetSupportSearchResults(query);
        }

    }
}
