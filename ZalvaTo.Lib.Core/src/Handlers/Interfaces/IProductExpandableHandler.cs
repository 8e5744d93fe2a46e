/*
 * Same expand and collapse pair as IExpandableHandler, typed for
 * ProductDetailsExpandableViewModel. isUserInitiated again defaults to true.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IProductExpandableHandler
    {
        void OnExpanded(ProductDetailsExpandableViewModel callingViewModel, bool isUserInitiated = true);
        void OnCollapsed(ProductDetailsExpandableViewModel callingViewModel, bool isUserInitiated = true);
    }
}
