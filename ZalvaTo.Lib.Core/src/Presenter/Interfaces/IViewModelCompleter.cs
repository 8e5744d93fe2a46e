/*
 * Completes a given view model; IPresenter inherits this contract.
 */
namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IViewModelCompleter
    {
        void CompleteViewModel(IViewModel viewModel);
    }
}
