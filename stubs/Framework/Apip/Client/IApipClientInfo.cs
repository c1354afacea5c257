// Host stand-in: what a telemetry client reports about itself.
using System;

namespace Melmedex.Apip.Client
{
    public interface IApipClientInfo { }
}
