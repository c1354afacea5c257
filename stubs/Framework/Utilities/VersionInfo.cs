// Host stand-in: the version of the running framework (the host stand-in's assembly version).
using System;

namespace Melmedex.Utilities
{
    public partial class VersionInfo
    {
        public Version FrameworkBuildVersion { get { return typeof(VersionInfo).Assembly.GetName().Version; } }
        public string VersionString { get { return FrameworkBuildVersion.ToString(2); } }
    }
}
