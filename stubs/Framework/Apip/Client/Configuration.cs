// Host stand-in: the telemetry client configuration.
using System;

namespace Melmedex.Apip.Client
{
    public class Configuration
    {
        public Configuration(IConfigurationFilesProvider provider) { }
    }
}
