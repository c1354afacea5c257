// Host stand-in: where the host is installed (the AWP_ROOT variable, else the host's own directory) and its version.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();
        public VersionInfo VersionInfo { get; } = new VersionInfo();
        public string AwpRootEnvironmentVariableName { get { return "AWP_ROOT"; } }
        public string Platform { get { return Environment.OSVersion.Platform == PlatformID.Unix ? "linx64" : "winx64"; } }

        public string AwpRootEnvironmentVariableValue
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(AwpRootEnvironmentVariableName);
                return string.IsNullOrEmpty(root) ? AppDomain.CurrentDomain.BaseDirectory : root;
            }
        }

        /// <summary>The directory of a module below the install root.</summary>
        public string GetModuleRoot(string module) { return Path.Combine(AwpRootEnvironmentVariableValue, module.Replace('/', Path.DirectorySeparatorChar)); }
    }
}
