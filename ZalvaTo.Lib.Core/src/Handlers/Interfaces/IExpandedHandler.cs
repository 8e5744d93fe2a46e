/*
 * Notified when a BaseViewModel expands.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IExpandedHandler
    {
        void OnExpanded(BaseViewModel callingViewModel);
    }
}
