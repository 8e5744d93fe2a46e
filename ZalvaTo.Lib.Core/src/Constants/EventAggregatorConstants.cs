/*
 * Holds a shared string key for dismissing an alert view controller.
 */
namespace ZalvaTo.Lib.Core.Constants
{
    public class EventAggregatorConstants
    {
        public EventAggregatorConstants() { }

        public static string DismissAlertViewController = "DismissAlertViewController";
    }
}
