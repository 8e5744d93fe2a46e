/*
 * Two settable flags: one forces the connection manager to display, the other forces dynamic
 * feedback to hide.
 */
namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IMockAccountManager
    {
        bool ConnectionManagerForceDisplay { get; set; }
        bool DynamicFeedbackForceHide { get; set; }
    }
}
