// Stand-in for Sentry.Serilog, which no registry serves: a Serilog sink over the real Sentry SDK.
using System;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public sealed class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// When left unset, both levels are Verbose here, so every event becomes both a breadcrumb
        /// and a Sentry event; Sentry.Serilog defaults them to Information and Error.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }

    public sealed class SentrySink(SentrySerilogOptions options) : ILogEventSink, IDisposable
    {
        private readonly IDisposable sdk = SentrySdk.Init(options);

        public void Emit(LogEvent logEvent)
        {
            var message = logEvent.RenderMessage();
            if (logEvent.Level >= options.MinimumBreadcrumbLevel)
            {
                SentrySdk.AddBreadcrumb(message);
            }
            if (logEvent.Level >= options.MinimumEventLevel)
            {
                var level = (SentryLevel)Math.Max((int)logEvent.Level - 1, 0);
                SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception) { Message = message, Level = level });
            }
        }

        public void Dispose()
        {
            sdk.Dispose();
        }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration writeTo, Action<SentrySerilogOptions> configure)
        {
            var options = new SentrySerilogOptions();
            configure(options);
            return writeTo.Sink(new SentrySink(options));
        }
    }
}
