using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Services.Interfaces
{
    public interface IVersionService
    {
        Task<AppVersion> GetMinimumSupportedVersion();
        /// <summary>
        /// Callers likely compare against the version from GetMinimumSupportedVersion.
        /// </summary>
        Task<bool> IsAppOutdated(AppVersion appVersion);
    }
}
