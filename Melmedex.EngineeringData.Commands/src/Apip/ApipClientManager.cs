/*
 * Lazily creates one shared APIP client and forwards typed key/value data to it. Each AddData
 * overload calls Start first, so the first call reads the global, region and user configuration
 * files and, if all allow it, creates and starts the client. Any refusal latches ApipAllowed to
 * false, after which every AddData call returns without sending. Stop flushes queued data and
 * stops the client, and does nothing if no client was ever created.
 */
namespace Melmedex.EngineeringData.Commands.Apip
{
    using Melmedex.Apip.Client;
    using Melmedex.Utilities;
    using System;
    using System.IO;
    using Utilities;

    public static class ApipClientManager
    {
        /// <summary>
        /// Null until Start succeeds; AddData treats null as telemetry being off or not allowed.
        /// </summary>
        private static ApipClient ApipClient { get; set; }
        /// <summary>
        /// Starts true and is only ever set to false, so one configuration refusal lasts for the
        /// rest of the run.
        /// </summary>
        private static bool ApipAllowed { get; set; }

        static ApipClientManager()
        {
            ApipAllowed = true;
        }

        private static void Start()
        {
            // This guard makes repeat calls return at once, both after a successful start and
            // after a refusal.
            if (ApipAllowed == false || ApipClient != null)
            {
                return;
            }
            
            // Configuration
            var version = $"{VersionUtils.CurrentVersion.Major}.{VersionUtils.CurrentVersion.Minor}";
            // The version, e.g. "19.2", selects which install and AppData folders the
            // configuration files are read from.
            var configFilesProvider = new ApipConfigFilesProvider(version);
            var configuration = new Configuration(configFilesProvider);
            // All three levels must allow the client; a single false disables it for good.
            if (configuration.IsAllowedByGlobalConfiguration == false ||
                configuration.IsAllowedInRegion == false ||
                configuration.IsEnabledByUser == false)
            {
                ApipAllowed = false;
                return;
            }
            
            // Start the Apip client
            ApipClient = new ApipClient(new ApipClientInfo());

            // Debug settings are applied to the client before it is started at the end of this
            // method.
            if (Features.Current.GetFeatureState("MelmedexAPIP.DebugMode").IsEnabled)
            {
                ApipClient.SetEnableDebugMode(enable: true);
                
                // The environment variable, when set, overrides the built-in debug server address.
                var debugAddress = Environment.GetEnvironmentVariable("APIP_DEBUG_SERVER")
                                   ?? "apip-debug.example:88/Endpoint";
                ApipClient.SetDebugServerUrl($@"{debugAddress}");
                
                var debugFolderPath = Environment.GetEnvironmentVariable("APIP_DEBUG_FOLDER")
                                      ?? Environment.CurrentDirectory;
                // If the folder path is empty, no dump folder is set on the client.
                if (string.IsNullOrEmpty(debugFolderPath) == false)
                {
                    ApipClient.SetDebugDumpFolderPath(debugFolderPath);
                }
                
                if (Features.Current.GetFeatureState("MelmedexAPIP.DebugLog").IsEnabled)
                {
                    // The service log path is handed over through a process environment variable
                    // and placed in the debug folder.
                    Environment.SetEnvironmentVariable("MELMEDEX_APIP_SERVICE_LOG", $"{Path.Combine(debugFolderPath, "apipService.log")}");
                }
            }

            ApipClient.Start();
        }

        public static void Stop()
        {
            if (ApipClient == null)
            {
                return;
            }
            
            // SendAll runs before Stop so that queued data is flushed before the client shuts
            // down.
            ApipClient.SendAll();
            ApipClient.Stop();
        }

        public static void AddData(string key, bool data)
        {
            // Start runs on every call, but after the first call it only checks its guard.
            Start();
            if (ApipClient == null)
            {
                return;
            }
            
            ApipClient.AddData(key, data);
        }

        public static void AddData(string key, double data)
        {
            Start();
            if (ApipClient == null)
            {
                return;
            }
            
            ApipClient.AddData(key, data);
        }

        public static void AddData(string key, int data)
        {
            Start();
            if (ApipClient == null)
            {
                return;
            }
            
            ApipClient.AddData(key, data);
        }

        public static void AddData(string key, string data)
        {
            Start();
            if (ApipClient == null)
            {
                return;
            }
            
            ApipClient.AddData(key, data);
        }
    }
}
