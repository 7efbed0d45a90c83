/*
 * Logs an information line naming the plugin on Run and on Stop; the :l specifier writes the name
 * without quotes, as the tests expect.
 */
using System;
using System.Collections.Generic;
using Plugin;
using Serilog;

namespace TestPlugin
{
    public static class Plugin
    {
        public static void Run(Stack<IDisposable> subscriptions)
        {
            Log.Information("{PluginName:l} started.", Consts.PluginName);
        }

        public static void Stop()
        {
            Log.Information("{PluginName:l} stopping.", Consts.PluginName);
        }
    }
}
