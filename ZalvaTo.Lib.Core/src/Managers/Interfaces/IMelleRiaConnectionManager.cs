/*
 * Controls a MelleRia connection manager: availability and running state, whether saved state
 * exists, and whether to show it. It can also be enabled, started, and have an instance started or
 * stopped.
 */
namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IMelleRiaConnectionManager
    {
        bool IsAvailable { get; }

        bool IsConnectionManagerRunning { get; }

        bool ConnectionManagerStateExists();

        bool DetermineConnectionManagerShowHide();

        void EnableConnectionManager();

        void StartConnectionManager();

        void StartConnectionManagerInstance();

        void StopConnectionManagerInstance();
    }
}
