/*
 * Logs one information line naming the plugin, unquoted, when Initialize is called.
 */
using Plugin;
using Serilog;

namespace TestPlugin
{
    public static class PluginContext
    {
        public static void Initialize()
        {
            Log.Information("{PluginName:l} initialized.", Consts.PluginName);
        }
    }
}
