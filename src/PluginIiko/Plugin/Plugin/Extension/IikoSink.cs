/*
 * Bridges Serilog into the iikoFront plugin log: the sink renders each event's message and calls
 * the host log method that matches its level.
 */
using Resto.Front.Api;
using Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.Extension
{
    public sealed class IikoSink : ILogEventSink
    {
        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            // Error and Fatal go to Error with the exception, Verbose, Debug and Information fall
            // to Info, and warnings drop the exception.
            if (logEvent.Level >= LogEventLevel.Error)
            {
                PluginContext.Log.Error(message, logEvent.Exception);
            }
            else if (logEvent.Level == LogEventLevel.Warning)
            {
                PluginContext.Log.Warn(message);
            }
            else
            {
                PluginContext.Log.Info(message);
            }
        }
    }

    public static class IikoSinkExtensions
    {
        public static LoggerConfiguration IikoSink(this LoggerSinkConfiguration writeTo)
        {
            return writeTo.Sink(new IikoSink());
        }
    }
}
