/*
 * Shows a toast message, with DEFAULT severity unless another is given.
 */
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IToastHandler
    {
        void PresentToast(string message, ToastSeverity severity = ToastSeverity.DEFAULT);
    }
}
