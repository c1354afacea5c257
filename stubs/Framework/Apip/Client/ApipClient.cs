// Host stand-in: the usage-telemetry client; it sends nothing.
using System;

namespace Melmedex.Apip.Client
{
    public class ApipClient
    {
        public ApipClient(IApipClientInfo info) { }
        public void AddData(string key, object data) { }
        public void SendAll() { }
        public void SetDebugDumpFolderPath(string path) { }
        public void SetDebugServerUrl(string url) { }
        public void SetEnableDebugMode(bool enable) { }
        public void Start() { }
        public void Stop() { }
    }
}
