/*
 * Serilog sink that renders each event's message with the optional format provider and writes it
 * to the host's PluginContext.Log, mapping Serilog levels onto the host's Error, Info and Warn
 * calls.
 */
using System;
using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;

namespace Plugin.LogEventSinks
{
    public class IikoSink : ILogEventSink
    {
        private readonly IFormatProvider _formatProvider;

        public IikoSink(IFormatProvider formatProvider)
        {
            _formatProvider = formatProvider;
        }

        public void Emit(LogEvent logEvent)
        {
            var renderedMessage = logEvent.RenderMessage(_formatProvider);

            // Only Error and Information keep their level; Verbose, Debug, Warning and Fatal all
            // go to Warn, so a Fatal event is written as a warning.
            switch (logEvent.Level)
            {
                case LogEventLevel.Error:
                    // The exception is forwarded only for Error events; at other levels only the
                    // rendered text is kept.
                    if (logEvent.Exception != null)
                    {
                        PluginContext.Log.Error(renderedMessage, logEvent.Exception);
                        break;
                    }

                    PluginContext.Log.Error(renderedMessage);
                    break;
                case LogEventLevel.Information:
                    PluginContext.Log.Info(renderedMessage);
                    break;
                default:
                    PluginContext.Log.Warn(renderedMessage);
                    break;
            }
        }
    }
}
