/*
 * Holds a settable view model whose type must implement IViewModel.
 */
namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IViewModelContainer<TViewModel> where TViewModel : IViewModel
    {
        TViewModel ViewModel { get; set; }
    }
}
