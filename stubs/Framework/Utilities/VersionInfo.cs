// Host stand-in: the version of the host.
namespace Melmedex.Utilities
{
    public class VersionInfo
    {
        public string VersionString { get { return "190"; } }
        public System.Version FrameworkBuildVersion { get { return typeof(VersionInfo).Assembly.GetName().Version; } }
    }
}
