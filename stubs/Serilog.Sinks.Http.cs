// Stand-in for Serilog.Sinks.Http (not served): posts batches of events as a JSON array to a URL.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog
{
    public static class HttpSinkExtensions
    {
        // The plugin passes no queueLimitBytes (null): the queue is unbounded.
        public static LoggerConfiguration Http(this LoggerSinkConfiguration loggerConfiguration,
            string requestUri, long? queueLimitBytes)
        {
            return loggerConfiguration.Sink(new HttpSink(requestUri), new BatchingOptions { QueueLimit = null });
        }

        private sealed class HttpSink : IBatchedLogEventSink
        {
            private static readonly HttpClient Client = new HttpClient();
            /// <summary>
            /// Events go out as Serilog's JsonFormatter writes them, with no rendered message,
            /// unlike Serilog.Sinks.Http, whose default text formatter adds one.
            /// </summary>
            private readonly JsonFormatter _formatter = new JsonFormatter(",");
            private readonly string _requestUri;

            public HttpSink(string requestUri)
            {
                _requestUri = requestUri;
            }

            public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
            {
                var json = new StringWriter();
                foreach (var logEvent in batch)
                {
                    _formatter.Format(logEvent, json);
                }

                var content = new StringContent("[" + json.ToString().TrimEnd(',') + "]", Encoding.UTF8, "application/json");
                (await Client.PostAsync(_requestUri, content)).EnsureSuccessStatusCode();
            }

            public Task OnEmptyBatchAsync()
            {
                return Task.CompletedTask;
            }
        }
    }
}
