/*
 * Checks app version state and exposes the update URL, the current version and build strings, and
 * a settable force-update handler.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Handlers.Interfaces;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IAppVersionManager
    {
        bool IsAppOutdated(string minAppVersion);
        bool IsAppUpdated();
        string UpdateAppUrl { get; }
        string CurrentAppVersion { get; }
        string CurrentBuildVersion { get; }
        IForceAppUpdateHandler ForceAppUpdateHandler { get; set; }
        /// <summary>
        /// Parameterless asynchronous overload of the synchronous IsAppOutdated(string) check.
        /// </summary>
        Task<bool> IsAppOutdated();
    }
}
