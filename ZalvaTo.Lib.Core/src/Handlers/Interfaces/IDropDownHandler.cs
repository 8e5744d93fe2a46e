using System.Threading.Tasks;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    /// <summary>
    /// Drop-down callbacks: validate a key synchronously and handle its selection asynchronously.
    /// </summary>
    public interface IDropDownHandler<T>
    {
        Task OnItemSelected(T key);
        bool ValidateSelection(T key);
    }
}
