/*
 * Navigation presenter: opens pages by NavItemType with an optional presentation mode, and shows
 * alerts with or without awaiting a result. It pops pages or returns to root, and follows deep
 * links with optional data and web links.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using ZalvaTo.Lib.Core.Enums;
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IPresenter : IViewModelCompleter
    {
        /// <summary>
        /// TViewModel must implement IViewModel, and the task yields a view model of that type.
        /// CompleteViewModel is inherited from IViewModelCompleter.
        /// </summary>
        Task<TViewModel> PresentPageForResult<TViewModel>(NavItemType navItem, PresentationMode mode = PresentationMode.Default) where TViewModel : IViewModel;

        Task PresentPage(NavItemType navItem, PresentationMode mode = PresentationMode.Default);

        Task<bool> PresentAlertForResult(AlertOptions alert);

        void PresentAlert(AlertOptions alert);

        Task PopPage();

        Task PopToRoot();

        Task PopSelrania();

        Task DeepLink(string uri, Dictionary<string, string> data = null);

        Task WebLink(string uri);
    }
}
