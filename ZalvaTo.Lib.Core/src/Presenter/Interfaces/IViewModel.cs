/*
 * View model contract: a settable status and a Complete method.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Presenter.Interfaces
{
    public interface IViewModel
    {
        ViewModelStatus Status { get; set; }

        void Complete();
    }
}
