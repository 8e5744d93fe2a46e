/*
 * Keeps the app's navigation config in the session cache and exposes its primary elements.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.Utils;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers
{
    public class NavConfigManager : INavConfigManager
    {
        private const string NavConfigKey = "NavConfigManager:NavConfig";
        private readonly ICacheProvider _appCache;

        public NavConfigManager(ICacheManager cacheManager)
        {
            _appCache = cacheManager.SessionCache;
        }
        
        public NavConfig NavConfig 
        { 
            get { return _appCache.GetObject<NavConfig>(NavConfigKey); } 
            set { _appCache.InsertObject(NavConfigKey, value); }
        }

        public async Task LoadNavConfig()
        {
            // The config is built synchronously and wrapped in a completed task, so awaiting this
            // method does no asynchronous work.
            NavConfig = await Task.FromResult(NavConfigUtil.CreateAppNavConfig());
		}
        
        public List<NavElement> PrimaryNavElements
        {
            // Returns a new empty list when no config has been stored or it has no elements, so
            // callers can iterate without null checks.
            get { return NavConfig?.NavElements ?? new List<NavElement>(); }
        }
    }
}
