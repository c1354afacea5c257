// Host stand-in: the application's configuration (install root: MELMEDEX_INSTALL_ROOT or the host's folder).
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
    }
}
