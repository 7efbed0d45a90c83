// Stand-in for Resto.Front.Api V7, iikoFront's plugin API (not served): only what the plugin calls.
using System;

namespace Resto.Front.Api
{
    public interface IFrontPlugin : IDisposable
    {
    }

    public interface ILog
    {
        void Info(string message);
        void Warn(string message);
        void Error(string message);
        void Error(string message, Exception exception);
    }

    public static class PluginContext
    {
        // iikoFront's plugin log: here each line, with its level, goes to the console.
        public static ILog Log { get; set; } = new ConsoleLog();

        private sealed class ConsoleLog : ILog
        {
            public void Info(string message) => Console.WriteLine("[INFO] " + message);
            public void Warn(string message) => Console.WriteLine("[WARN] " + message);
            public void Error(string message) => Console.WriteLine("[ERROR] " + message);
            public void Error(string message, Exception exception) => Error(message + "\n" + exception);
        }
    }
}

namespace Resto.Front.Api.Attributes
{
    public sealed class PluginLicenseModuleIdAttribute : Attribute
    {
        public PluginLicenseModuleIdAttribute(int moduleId)
        {
        }
    }
}
