/*
 * Keys naming app areas: activity, billing, sign-in, support and settings.
 */
namespace ZalvaTo.Lib.Core.Enums
{
    public enum MaintenancePageKey
    {
        Activity,
        Billing,
        SignIn,
        Support,
        Settings
    }
}
