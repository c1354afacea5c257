// Host stand-in: where the telemetry client finds its configuration files.
using System;

namespace Melmedex.Apip.Client
{
    public interface IConfigurationFilesProvider { }
}
