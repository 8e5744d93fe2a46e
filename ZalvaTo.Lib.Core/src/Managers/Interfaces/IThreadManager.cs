/*
 * Runs an action on either a background thread or the main thread.
 */
using System;

namespace ZalvaTo.Lib.Core.Managers.Interfaces
{
    public interface IThreadManager
    {
        void InvokeOnBackgroundThread(Action action);
        void InvokeOnMainThread(Action action);
    }
}
