// Host stand-in: members part 005 calls.
using System;
using System.IO;

namespace Melmedex.Utilities
{
    public partial class ApplicationConfiguration
    {
        /// <summary>The platform name: MELMEDEX_PLATFORM if set, else the machine's ("Win64", "Win32" or "Linux64").</summary>
        public string Platform { get; set; } = Environment.GetEnvironmentVariable("MELMEDEX_PLATFORM") ??
            (Environment.OSVersion.Platform == PlatformID.Win32NT ? (Environment.Is64BitOperatingSystem ? "Win64" : "Win32") : "Linux64");

        /// <summary>A module's folder under the install root.</summary>
        public string GetModuleRoot(string module)
        {
            return Path.Combine(WorkbenchInstallRootDirectoryPath, module.Replace('/', Path.DirectorySeparatorChar).Replace('\\', Path.DirectorySeparatorChar));
        }

        public VersionInfo VersionInfo { get; } = new VersionInfo();
    }
}
