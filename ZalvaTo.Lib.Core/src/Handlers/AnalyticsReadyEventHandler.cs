/*
 * Callback signature that takes AnalyticsReadyEventArgs and returns nothing.
 */
using ZalvaTo.Lib.Core.Events;

namespace ZalvaTo.Lib.Core.Handlers
{
    public delegate void AnalyticsReadyEventHandler(AnalyticsReadyEventArgs e);
}
