// Host stand-in: where the program is installed and runs.
using System;

namespace Melmedex.Utilities
{
    public class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();
        public string AwpRootEnvironmentVariableName { get { return "AWP_ROOT"; } }
        public string WorkbenchInstallRootDirectoryPath { get { return AppDomain.CurrentDomain.BaseDirectory; } }
        public string Platform { get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? "winx64" : "linx64"; } }
    }
}
