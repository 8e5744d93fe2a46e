/*
 * Wraps a NavElement as a single-element row whose text is its DisplayName, or null for a null
 * element, and keeps the element itself available to callers.
 */
using ZalvaTo.Lib.Core.Models;
using ZalvaTo.Lib.Core.ViewModels.Common;

namespace ZalvaTo.Lib.Core.ViewModels.Views
{
    public class NavElementViewModel : SingleElementViewModel
    {
        public NavElementViewModel(NavElement navElement, bool isFirstElement, bool isLastElement)
            : base(navElement?.DisplayName,
                   string.Empty,
                   isFirstElement,
                   isLastElement)
        {
            this.NavElement = navElement;
            IsLastElement = isLastElement;
        }

        public NavElement NavElement { get; }
    }
}
