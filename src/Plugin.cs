/*
 * Entry point for an iiko front plugin. The constructor builds a Serilog logger that sends
 * enriched events to an HTTP endpoint, Sentry and the iiko log. It then initializes the plugin
 * context and starts the plugin, handing it the stack meant to collect disposable subscriptions.
 * Dispose stops the plugin, disposes whatever the stack holds in reverse order of addition, and
 * flushes the logger. Failures in these start-up and shutdown steps are logged instead of being
 * thrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Plugin.Extensions;
using Sentry.Serilog;
using Serilog;

namespace Plugin
{
    [PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
    public sealed class EntryPoint : IFrontPlugin 
    {
        /// <summary>
        /// Being last-in, first-out, the stack makes Dispose release subscriptions in the reverse
        /// of the order they were pushed.
        /// </summary>
        private readonly Stack<IDisposable> subscriptions;
        
        public EntryPoint()
        {
            //Стек, в котором мы будем накапливать объекты, подлежащие утилизации
            subscriptions = new Stack<IDisposable>();
            // A failure here is logged to the iiko log and swallowed, so the object is still
            // constructed and Dispose still runs on whatever the stack holds.
            try
            {
                InitializeComponents();
                TestPlugin.Plugin.Run(subscriptions, Consts.ReleaseVersion);
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }
        }

        private void InitializeComponents()
        {
            InitializeLogger();
            TestPlugin.PluginContext.Initialize();
        }

        /// <summary>
        /// <see cref="Serilog.Core.Logger"/>
        /// </summary>
        private static void InitializeLogger()
        {
            Log.Logger = new LoggerConfiguration()
                .Enrich.WithProperty("ProjectName", Consts.ProjectName)
                .Enrich.WithProperty("SourceName", Consts.SourceName)
                .Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
                .Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
                .WriteTo.Http(Consts.ElkUrl, queueLimitBytes: null)
                .WriteTo.Sentry(
                    o =>
                    {
                        // Minimum level Warning for breadcrumbs.
                        o.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Warning;

                        // Minimum level Warning for sending a new event.
                        o.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
                        
                        o.Dsn = Consts.SentryDsn;

                        // Automatically send all PII info to Sentry
                        o.SendDefaultPii = true;

                        o.StackTraceMode = Sentry.StackTraceMode.Enhanced;

                        o.Environment = Consts.ReleaseType;
                        o.Release = Consts.ReleaseVersion;

                        o.DefaultTags.Add(nameof(Consts.ProjectName), Consts.ProjectName);
                        o.DefaultTags.Add(nameof(Consts.SourceName), Consts.SourceName);
                        o.DefaultTags.Add(nameof(Consts.ReleaseVersion), Consts.ReleaseVersion);
                        o.DefaultTags.Add(nameof(Consts.ReleaseType), Consts.ReleaseType);
                    }
                )
                .WriteTo.IikoSink()
                .CreateLogger();
        }

        public void Dispose()
        {
            try
            {
                TestPlugin.Plugin.Stop();
            }
            catch (Exception e)
            {
                PluginContext.Log.Error(e.Message, e);
            }

            //Утилизация подписок на события
            while (subscriptions.Any())
            {
                try
                {
                    // Each Dispose is guarded separately, so one failing subscription does not
                    // stop the rest from being released.
                    subscriptions.Pop().Dispose();
                }
                catch (Exception e)
                {
                    PluginContext.Log.Error(e.Message, e);
                }
            }

            // Flushing after the steps above lets their buffered events reach the HTTP and Sentry
            // sinks before the logger closes.
            Log.CloseAndFlush();
            PluginContext.Log.Info("Plugin stopped.");
        }
    }
}
