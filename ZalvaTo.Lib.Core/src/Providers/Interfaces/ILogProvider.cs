/*
 * Logs at trace, debug, info, warn and error levels, each call taking a tag, message and
 * exception. Error also has an overload that takes a string in place of the exception.
 */
using System;

namespace ZalvaTo.Lib.Core.Providers.Interfaces
{
    public interface ILogProvider
    {
        void Trace(String TAG, String msg, Exception ex);

        void Debug(String tag, String msg, Exception ex);

        void Info(String tag, String msg, Exception ex);

        void Warn(String tag, String msg, Exception ex);

        void Error(String TAG, String msg, Exception ex);

        void Error(String TAG, String msg, String errormsg);
    }
}
