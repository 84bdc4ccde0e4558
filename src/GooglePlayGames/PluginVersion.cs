namespace GooglePlayGames
{
    /// <summary>
    /// Version number of the games plugin. This value is embedded in the
    /// binary for troubleshooting rather than used programmatically, and
    /// so is not internationalized.
    /// </summary>
    public class PluginVersion
    {
        public const int VersionInt = 2306;
        public const string VersionString = "0.9.02";
        /// <summary>
        /// Constants are inlined into calling assemblies at compile time, so changing these needs
        /// those assemblies rebuilt.
        /// </summary>
        public const long MinGmsCoreVersionCode = 4452000;
    }
}
