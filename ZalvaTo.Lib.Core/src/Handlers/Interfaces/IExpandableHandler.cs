/*
 * Notified when an ExpandableViewModel expands or collapses. isUserInitiated defaults to true.
 */
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IExpandableHandler
    {
        void OnExpanded(ExpandableViewModel callingViewModel, bool isUserInitiated = true);
        void OnCollapsed(ExpandableViewModel callingViewModel, bool isUserInitiated = true);
    }
}
