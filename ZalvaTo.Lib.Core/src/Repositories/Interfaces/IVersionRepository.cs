/*
 * Fetches the minimum supported app version asynchronously.
 */
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Repositories.Interfaces
{
    public interface IVersionRepository
    {
        Task<AppVersion> GetMinimumSupportedVersion();
    }
}
