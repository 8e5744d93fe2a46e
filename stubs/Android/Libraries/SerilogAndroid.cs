// Stand-in for Serilog's Xamarin/Android sink (WriteTo.AndroidLog): writes each event to standard error, where logcat would take it.
using System;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Serilog
{
    public static class AndroidLogLoggerConfigurationExtensions
    {
        /// <summary>
        /// Unlike the Xamarin sink's AndroidLog, this stub takes no minimum level or output
        /// template, so every event is written in one fixed layout.
        /// </summary>
        public static LoggerConfiguration AndroidLog(this LoggerSinkConfiguration sinkConfiguration) => sinkConfiguration.Sink(new AndroidLogSink());

        sealed class AndroidLogSink : ILogEventSink
        {
            public void Emit(LogEvent logEvent)
            {
                var tag = logEvent.Properties.TryGetValue("SourceContext", out var source) ? ((source as ScalarValue)?.Value ?? source).ToString() : "";
                Console.Error.WriteLine($"{logEvent.Level.ToString()[0]}/{tag}: {logEvent.RenderMessage()}{(logEvent.Exception == null ? "" : Environment.NewLine + logEvent.Exception)}");
            }
        }
    }
}
