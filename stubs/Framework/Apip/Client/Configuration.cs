// Host stand-in: the telemetry client configuration.
using System;

namespace Melmedex.Apip.Client
{
    public class Configuration
    {
        public Configuration(IConfigurationFilesProvider provider) { }
        public bool IsAllowedByGlobalConfiguration { get { return false; } }
        public bool IsAllowedInRegion { get { return false; } }
        public bool IsEnabledByUser { get { return false; } }
    }
}
