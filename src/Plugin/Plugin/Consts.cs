/*
 * Compile-time settings shared by the plugin: the license module id, plus the project, source,
 * release and logging endpoint values that the logger setup attaches to log output.
 */
namespace Plugin
{
    public static class Consts
    {
        public const int PluginLicenseModuleId = 21016318;
        public const string SentryDsn = "https://publickey@sentry.example/1";
        public const string ElkUrl = "https://logs.example";
        /// <summary>
        /// Sent to Sentry as the release, and added as a property and tag on log events.
        /// </summary>
        public const string ReleaseVersion = "0.7.10";
        /// <summary>
        /// Also serves as the Sentry environment name.
        /// </summary>
        public const string ReleaseType = "dev";
        public const string ProjectName = "iiko-sdk-v7";
        public const string SourceName = "plugin";
        public const string PluginName = "TestPlugin";
    }
}
