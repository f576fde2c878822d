/*
 * Writes start and stop messages through PluginContext.Log; Run ignores the subscription stack,
 * and PluginContext.Initialize must run first or Log is null.
 */
using System;
using System.Collections.Generic;

namespace TestPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions, string version)
        {
            PluginContext.Log.Information("TestPlugin started, version {Version:l}", version);
        }

        public static void Stop()
        {
            PluginContext.Log.Information("TestPlugin stopping");
        }
    }
}
