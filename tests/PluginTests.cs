/*
 * Tests the plugin against the host's log. Each test instance installs itself as PluginContext.Log
 * and records each line with its level prefix. xUnit disposes the instance after the test, which
 * puts the previous log back. The tests check the lifecycle lines of EntryPoint and which ILog
 * method each Serilog level reaches through IikoSink.
 */
using System;
using System.Collections.Generic;
using Plugin;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Tests
{
    // The iikoFront plugin log. The tests set the static PluginContext.Log, so they share this class and run one by one.
    public class PluginTests : ILog, IDisposable
    {
        private readonly ILog hostLog = PluginContext.Log;
        private readonly List<string> lines = new List<string>();

        public PluginTests()
        {
            PluginContext.Log = this;
        }

        [Fact]
        public void HostStartsAndStopsThePlugin()
        {
            // Creating EntryPoint should log the initialized and started lines; disposing it
            // should log the two stopping lines.
            new EntryPoint().Dispose();

            Assert.Equal(new[] { "Info: TestPlugin initialized.", "Info: TestPlugin started.",
                "Info: TestPlugin stopping.", "Info: Plugin stopped." }, lines);
        }

        [Fact]
        public void IikoSinkRoutesEachLevel()
        {
            using (var logger = new LoggerConfiguration().MinimumLevel.Verbose().WriteTo.IikoSink().CreateLogger())
            {
                logger.Information("info {Count}", 1);
                logger.Error(new InvalidOperationException("boom"), "failed");
                logger.Error("error");
                logger.Debug("debug");
            }

            // Debug is expected at Warn. The event with an exception should reach the two-argument
            // Error, which appends the exception's message, giving "failed boom".
            Assert.Equal(new[] { "Info: info 1", "Error: failed boom", "Error: error", "Warn: debug" }, lines);
        }

        void ILog.Info(string message) => lines.Add("Info: " + message);
        void ILog.Warn(string message) => lines.Add("Warn: " + message);
        void ILog.Error(string message) => lines.Add("Error: " + message);
        void ILog.Error(string message, Exception exception) => lines.Add("Error: " + message + " " + exception.Message);

        public void Dispose()
        {
            PluginContext.Log = hostLog;
        }
    }
}
