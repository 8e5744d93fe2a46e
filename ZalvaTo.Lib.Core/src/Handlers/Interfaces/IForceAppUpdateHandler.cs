/*
 * Callback that receives the app-outdated flag for a forced update.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IForceAppUpdateHandler
    {
        void OnForceUpdateRequired(bool isAppOutdated);
    }
}
