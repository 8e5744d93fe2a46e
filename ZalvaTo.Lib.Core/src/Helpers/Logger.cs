/*
 * A static logger that passes each message to an ILogProvider resolved from DependencyContainer
 * the first time it is used. Each level joins the tag, the message and any exception text with no
 * separator between them.
 */
using ZalvaTo.Lib.Core.Container;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using System;
using System.Diagnostics;
using static System.Diagnostics.Debug;

namespace ZalvaTo.Lib.Core.Helpers
{
    public static class Logger
    {
        private static ILogProvider _logProvider;
        private static ILogProvider LogProvider
        {
            get
            {
                // The provider is cached after the first lookup. A null result is looked up again
                // on the next call.
                if (_logProvider == null)
                {
                    _logProvider = DependencyContainer.Get<ILogProvider>();
                }
                return _logProvider;
            }
        }

        public static void Trace(string TAG, string msg, Exception ex = null)
        {
            LogProvider.Trace(TAG + msg + ex?.ToString(), String.Empty, null);
        }

        public static void Debug(string TAG, string msg, Exception ex = null)
        {
            LogProvider.Debug(TAG + msg + ex?.ToString(), String.Empty, null);
        }

        public static void Info(string TAG, string msg, Exception ex = null)
        {
            LogProvider.Info(TAG + msg + ex?.ToString(), String.Empty, null);
        }

        public static void Warn(string TAG, string msg, Exception ex = null)
        {
            LogProvider.Warn(TAG + msg + ex?.ToString(), String.Empty, null);
        }

        public static void Error(string TAG, string msg, Exception ex = null)
        {
            LogProvider.Error(TAG + msg + ex?.ToString(), string.Empty, string.Empty);
        }

        /// <summary>
        /// Used when the error detail is a string instead of an exception, and it is appended in
        /// the same way.
        /// </summary>
        public static void Error(string TAG, string msg, string errormsg)
        {
            LogProvider.Error(TAG + msg + errormsg, string.Empty, string.Empty);
        }
    }
}
