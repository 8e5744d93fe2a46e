/*
 * Notification categories: account or data.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum NotificationType
    {
        Account,
        Data
    }
}
