/*
 * Routes the shared logging interface to Serilog writing to the Android log. The constructor
 * replaces the global Log.Logger at Verbose level with the app name as SourceContext, so the last
 * provider constructed sets the configuration in effect.
 */
using Serilog;
using ZalvaTo.Lib.Core.Managers.Interfaces;
using ZalvaTo.Lib.Core.Providers.Interfaces;
using System;

namespace ZalvaTo.App.Droid.Providers
{
    public class SerilogLogProvider : ILogProvider
    {
        public SerilogLogProvider(IConfigurationManager configurationManager) : base()
        {
            Log.Logger = new LoggerConfiguration()
                   .MinimumLevel.Verbose()
                   .WriteTo.AndroidLog() // Must Enrich.WithProperty("SourceContext"...
                   .Enrich.WithProperty("SourceContext", configurationManager.AppName)
                   .CreateLogger();
        }

        public void Trace(string TAG, string msg, Exception ex)
        {
            // Each level maps to the matching Serilog static method: Trace to Verbose, Info to
            // Information, Warn to Warning.
            Log.Verbose(TAG, msg, ex);
        }

        public void Debug(string TAG, string msg, Exception ex)
        {
            Log.Debug(TAG, msg, ex);
        }

        public void Info(string TAG, string msg, Exception ex)
        {
            Log.Information(TAG, msg, ex);
        }

        public void Warn(string TAG, string msg, Exception ex)
        {
            Log.Warning(TAG, msg, ex);
        }

        public void Error(string TAG, string msg, Exception ex)
        {
            // Joins tag, message and exception text with no separators: tag "Net" and message
            // "Fail" give "NetFail" followed by the exception.
            Log.Error(TAG + msg + ex?.ToString());
        }

        public void Error(string TAG, string msg, string errormsg)
        {

        }
    }
}
