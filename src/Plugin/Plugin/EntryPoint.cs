/*
 * Plugin entry point: the constructor builds the global Serilog logger, initializes the plugin
 * context and then starts the plugin, which fills a shared stack with disposables. Startup errors
 * are logged to the host log instead of being thrown. Dispose reverses startup: it stops the
 * plugin, disposes each stacked subscription in reverse push order, then flushes Serilog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Sentry;
using Sentry.Serilog;
using Serilog;
using Serilog.Events;
using TestPlugin;
using PluginContext = Resto.Front.Api.PluginContext;

namespace Plugin
{
    [PluginLicenseModuleId(ProductId)]
    public sealed class EntryPoint : IFrontPlugin
    {
        #region Private fields
        
        private const int ProductId = Consts.PluginLicenseModuleId;
        /// <summary>
        /// Filled by the plugin's Run; the stack makes disposal run in reverse order of
        /// registration.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;

        #endregion

        #region Constructor

        public EntryPoint()
        {
            subscriptions = new Stack<IDisposable>();
            // An exception is caught here so the constructor still completes, and it is written
            // through the host log because the Serilog logger may not exist yet.
            try
            {
                // The logger is configured before the plugin starts, so Run can log through
                // Serilog.
                InitializeComponents();

                TestPlugin.Plugin.Run(subscriptions);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        #endregion

        #region Methods

        private void InitializeComponents()
        {
            InitializeLogger();
            TestPlugin.PluginContext.Initialize();
        }

        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty(nameof(Consts.ProjectName), Consts.ProjectName)
                .Enrich.WithProperty(nameof(Consts.SourceName), Consts.SourceName)
                .Enrich.WithProperty(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion)
                .Enrich.WithProperty(nameof(Consts.ReleaseType), Consts.ReleaseType)
                .WriteTo.Http(Consts.ElkUrl, queueLimitBytes: null)
                .WriteTo.Sentry(o =>
                {
                    o.Dsn = Consts.SentryDsn;
                    o.SendDefaultPii = true;
                    o.StackTraceMode = StackTraceMode.Enhanced;
                    o.Environment = Consts.ReleaseType;
                    o.Release = Consts.ReleaseVersion;
                    // Only Warning and higher become Sentry breadcrumbs or events; lower levels
                    // still reach the other sinks.
                    o.MinimumBreadcrumbLevel = LogEventLevel.Warning;
                    o.MinimumEventLevel = LogEventLevel.Warning;
                    o.DefaultTags.Add(nameof(Consts.ProjectName), Consts.ProjectName);
                    o.DefaultTags.Add(nameof(Consts.SourceName), Consts.SourceName);
                    o.DefaultTags.Add(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion);
                    o.DefaultTags.Add(nameof(Consts.ReleaseType), Consts.ReleaseType);
                })
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        #endregion

        #region IDisposable

        public void Dispose()
        {
            // The plugin is stopped before its subscriptions are disposed.
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
            

            while (subscriptions.Any())
            {
                // Each Dispose has its own try, so one failure does not stop the remaining
                // subscriptions from being released.
                try
                {
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // Flushing after teardown lets messages logged while stopping reach the sinks before
            // they close.
            Log.CloseAndFlush();

            PluginContext.Log.Info("Plugin stopped.");
        }

        #endregion
    }
}
