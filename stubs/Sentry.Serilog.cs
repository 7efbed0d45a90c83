// Stand-in for Sentry.Serilog (not served): hands Serilog events on to the Sentry SDK.
using System;
using Sentry;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
    public class SentrySerilogOptions : SentryOptions
    {
        /// <summary>
        /// Both minimums default to Verbose here, so every event is captured and kept as a
        /// breadcrumb; in Sentry.Serilog, breadcrumbs default to Information and events to Error.
        /// </summary>
        public LogEventLevel MinimumBreadcrumbLevel { get; set; }
        public LogEventLevel MinimumEventLevel { get; set; }
    }
}

namespace Serilog
{
    public static class SentrySinkExtensions
    {
        public static LoggerConfiguration Sentry(this LoggerSinkConfiguration loggerConfiguration,
            Action<SentrySerilogOptions> configureOptions)
        {
            var options = new SentrySerilogOptions();
            configureOptions(options);
            SentrySdk.Init(options);
            return loggerConfiguration.Sink(new SentrySink(options));
        }

        // Disposed with the logger: closes, and so flushes, the SDK.
        private sealed class SentrySink : ILogEventSink, IDisposable
        {
            private readonly SentrySerilogOptions _options;

            public SentrySink(SentrySerilogOptions options)
            {
                _options = options;
            }

            public void Emit(LogEvent logEvent)
            {
                var message = logEvent.RenderMessage();
                // Verbose..Fatal count from 0; SentryLevel's Debug..Fatal too, BreadcrumbLevel's from -1.
                if (logEvent.Level >= _options.MinimumEventLevel)
                {
                    SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
                    {
                        Message = message,
                        Level = (SentryLevel) Math.Max(0, (int) logEvent.Level - 1)
                    });
                }

                if (logEvent.Level >= _options.MinimumBreadcrumbLevel)
                {
                    SentrySdk.AddBreadcrumb(message, level: (BreadcrumbLevel) Math.Max(-1, (int) logEvent.Level - 2));
                }
            }

            public void Dispose()
            {
                SentrySdk.Close();
            }
        }
    }
}
