/*
 * Shows an alert and then records an analytics event for it, and either handler may be null. The
 * alert is shown first, and the event is tracked whether or not an alert handler is present.
 */
using ZalvaTo.Lib.Core.Handlers.Interfaces;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Models;
using System.Collections.Generic;

namespace ZalvaTo.Lib.Core.Extensions
{
    public static class AlertHandlerExtensions
    {
        public static void DisplayAlert(this IAlertHandler alertHandler, IAnalyticsManager analyticsManager, string modalDisplayEventCase, AlertOptions alertOptions, Dictionary<string, object> dynamicVariables = null, bool invokeOnMainThread = false)
        {
            alertHandler?.ShowAlert(alertOptions, invokeOnMainThread);

            if (dynamicVariables == null)
            {
#pragma warning disable 0618
                analyticsManager?.Track(modalDisplayEventCase, null);
#pragma warning restore 0618
            }
            else
            {
                analyticsManager?.Track(modalDisplayEventCase, dynamicVariables);
            }
        }
    }
}
