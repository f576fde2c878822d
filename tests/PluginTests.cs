/*
 * Tests plug-in load and unload and the IikoSink routing by acting as iiko Front's log. Each test
 * instance installs itself as PluginContext.Log and records every call as a level-prefixed line,
 * and the tests compare the list against the expected lines. xUnit builds a new instance per test,
 * so each test starts with an empty list.
 */
using System;
using System.Collections.Generic;
using Plugin.Extensions;
using Resto.Front.Api;
using Sentry;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
    public class PluginTests : ILog
    {
        private readonly List<string> _lines = new List<string>();

        public PluginTests()
        {
            // The property is static, so the log is whichever test instance was constructed last.
            PluginContext.Log = this;
        }

        void ILog.Error(string message) => _lines.Add("ERROR " + message);
        /// <summary>
        /// Only the exception's Message is kept, joined with " / ", which gives the "Failed 1 /
        /// boom" line expected by the routing test.
        /// </summary>
        void ILog.Error(string message, Exception exception) => _lines.Add("ERROR " + message + " / " + exception.Message);
        void ILog.Info(string message) => _lines.Add("INFO " + message);
        void ILog.Warn(string message) => _lines.Add("WARN " + message);

        [Fact]
        public void LoadRunsTestPluginAndUnloadStopsIt()
        {
            var plugin = new EntryPoint();
            Assert.True(SentrySdk.IsEnabled);
            plugin.Dispose();

            Assert.False(SentrySdk.IsEnabled);

            // The order is checked: TestPlugin's start line, its stop line, then the entry point's
            // own message. The version appears without quotes because of the :l format.
            Assert.Equal(new[] { "INFO TestPlugin started, version 0.6.11", "INFO TestPlugin stopping", "INFO Plugin stopped." }, _lines);
        }

        [Fact]
        public void IikoSinkRoutesRenderedEventsByLevel()
        {
            var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger();

            logger.Error(new InvalidOperationException("boom"), "Failed {Id}", 1);
            logger.Error("Failed {Id}", 2);
            logger.Information("Done {Id}", 3);
            logger.Debug("Checked {Id}", 4);

            // Messages arrive already rendered, with {Id} filled in. The Debug event is expected
            // to come through Warn. The Verbose minimum level is what lets it reach the sink at
            // all.
            Assert.Equal(new[] { "ERROR Failed 1 / boom", "ERROR Failed 2", "INFO Done 3", "WARN Checked 4" }, _lines);
        }
    }
}
