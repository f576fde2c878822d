/*
 * Holds the plug-in logger, null until Initialize derives it from Serilog's global logger with a
 * PluginName property.
 */
using Plugin;
using Serilog;

namespace TestPlugin
{
    public static class PluginContext
    {
        public static ILogger Log { get; private set; }

        public static void Initialize()
        {
            Log = Serilog.Log.ForContext("PluginName", Consts.PluginName);
        }
    }
}
