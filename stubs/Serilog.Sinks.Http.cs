// Stand-in for Serilog.Sinks.Http: posts batches of events as a JSON array to a URL with HttpClient.
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;
using Serilog.Formatting.Json;

namespace Serilog.Sinks.Http
{
    public class HttpSink : IBatchedLogEventSink
    {
        private readonly HttpClient _client = new HttpClient();
        private readonly JsonFormatter _formatter = new JsonFormatter(closingDelimiter: ",", renderMessage: true);
        private readonly string _requestUri;

        public HttpSink(string requestUri)
        {
            _requestUri = requestUri;
        }

        public async Task EmitBatchAsync(IReadOnlyCollection<LogEvent> batch)
        {
            var writer = new StringWriter();
            foreach (var logEvent in batch)
            {
                _formatter.Format(logEvent, writer);
            }

            var json = "[" + writer.ToString().TrimEnd(',') + "]";
            var response = await _client.PostAsync(_requestUri, new StringContent(json, Encoding.UTF8, "application/json"));
            response.EnsureSuccessStatusCode();
        }

        public Task OnEmptyBatchAsync()
        {
            return Task.CompletedTask;
        }
    }
}

namespace Serilog
{
    public static class HttpSinkExtensions
    {
        public static LoggerConfiguration Http(this LoggerSinkConfiguration loggerConfiguration, string requestUri, long? queueLimitBytes)
        {
            var options = new BatchingOptions();
            // A non-null queueLimitBytes is not applied here, and the queue keeps BatchingOptions'
            // default event-count limit, whereas Serilog.Sinks.Http caps the buffered queue at
            // that many bytes.
            if (queueLimitBytes == null)
            {
                options.QueueLimit = null;
            }

            return loggerConfiguration.Sink(new Sinks.Http.HttpSink(requestUri), options);
        }
    }
}
