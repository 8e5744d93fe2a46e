/*
 * Notified when a BaseViewModel expands, on the product side.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IProductExpandedHandler
    {
        void OnExpanded(BaseViewModel callingViewModel);
    }
}
