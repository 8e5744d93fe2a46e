/*
 * Shows alerts from a title and message or from option objects. Only the AlertOptions overload
 * takes a main-thread flag.
 */
using ZalvaTo.Lib.Core.Models;

namespace ZalvaTo.Lib.Core.Handlers.Interfaces
{
    public interface IAlertHandler
    {
        void ShowAlert(string title, string message);
        void ShowAlert(AlertOptions alertOptions, bool invokeOnMainThread = false);
        void ShowAlert(PaymentProcessingAlertOptions alertOptions);
        void ShowAlert(NoMobileServiceAlertOptions noMobileServiceAlertOptions);
    }
}
