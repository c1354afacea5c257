// Host stand-in: the application's configuration: where it is installed (AWP_ROOT, MELMEDEX_INSTALL_ROOT, else the host's folder), its version and platform.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();

        public bool IsRunningAsDpdbJob { get; set; }

        public string WorkbenchInstallRootDirectoryPath { get; set; } =
            Environment.GetEnvironmentVariable("MELMEDEX_INSTALL_ROOT") ?? Path.GetDirectoryName(typeof(ApplicationConfiguration).Assembly.Location);

        public VersionInfo VersionInfo { get; } = new VersionInfo();
        public string AwpRootEnvironmentVariableName { get { return "AWP_ROOT"; } }
        /// <summary>The platform name the parts compare with "Win32"/"Win64": a setting, MELMEDEX_PLATFORM or the machine's by default.</summary>
        public string Platform { get; set; } = Environment.GetEnvironmentVariable("MELMEDEX_PLATFORM") ?? (Environment.OSVersion.Platform == PlatformID.Win32NT ? (Environment.Is64BitOperatingSystem ? "Win64" : "Win32") : "Linux64");

        public string AwpRootEnvironmentVariableValue
        {
            get
            {
                string root = Environment.GetEnvironmentVariable(AwpRootEnvironmentVariableName);
                return string.IsNullOrEmpty(root) ? WorkbenchInstallRootDirectoryPath : root;
            }
        }

        /// <summary>The directory of a module below the install root.</summary>
        public string GetModuleRoot(string module) { return Path.Combine(AwpRootEnvironmentVariableValue, module.Replace('/', Path.DirectorySeparatorChar)); }
    }
}
