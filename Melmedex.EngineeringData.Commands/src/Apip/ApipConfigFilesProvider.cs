/*
 * Tells the APIP Configuration where its three settings files live for one product version. The
 * global and region files sit under the install root named by an AWP_ROOT environment variable,
 * and the user file sits under the roaming AppData folder.
 */
namespace Melmedex.EngineeringData.Commands.Apip
{
    using Melmedex.Apip.Client;
    using System;
    using System.IO;

    class ApipConfigFilesProvider : IConfigurationFilesProvider
    {
        /// <summary>
        /// Version as major.minor, for example "19.2".
        /// </summary>
        private string _version;

        public ApipConfigFilesProvider(string version)
        {
            _version = version;
        }

        private string GetInstallDir()
        {
            // Dots are removed, so "19.2" reads AWP_ROOT192; if that variable is unset, this
            // returns null and the Path.Combine calls below throw ArgumentNullException.
            return Environment.GetEnvironmentVariable($@"AWP_ROOT{_version.Replace(".", "")}");
        }

        private string GetAppData()
        {
            // For "19.2" this gives the roaming AppData folder plus MELMEDEX\v192.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MELMEDEX", $@"v{_version.Replace(".", "")}");
        }

        public string GetGlobalConfigurationFilePath()
        {
            return Path.Combine(GetInstallDir(), "commonfiles", "globalsettings", "MELMEDEXProductImprovementProgram.txt");
        }

        public string GetRegionConfigurationFilePath()
        {
            return Path.Combine(GetInstallDir(), "commonfiles", "etc", "ApipRC.xml");
        }

        public string GetUserConfigurationFilePath()
        {
            return Path.Combine(GetAppData(), "ApipUserConfig.txt");
        }
    }
}
