/*
 * Supplies the identity the APIP client reports about this application. That identity is an
 * application name that depends on whether the user is on the Melmedex network, a major.minor
 * version taken from the running build, and an SSL flag fixed to true.
 */
namespace Melmedex.EngineeringData.Commands.Apip
{
    using Melmedex.Apip.Client;
    using Melmedex.EngineeringData.DataModel;
    using EngineeringData.Utilities;


    class ApipClientInfo : IApipClientInfo
    {
        public string ApplicationGuid
        {
            get
            {
                return "00000000-0000-0000-0000-000000000000";
            }
        }
        public string ApplicationName
        {
            get
            {
                // The network check runs again on every read of this property, so the name is not
                // cached.
                return "Engineering Data - " + (Melmedex.Utilities.Utilities.IsUserOnMelmedexNetwork() ? "Internal" : "External");
            }
        }
        public string ApplicationVersion
        {
            get
            {
                // Only major and minor are sent, so a build 19.2.3 reports "19.2", the same string
                // ApipClientManager builds for its configuration lookup.
                return $"{VersionUtils.CurrentVersion.Major}.{VersionUtils.CurrentVersion.Minor}";
            }
        }
        public string AnalyticsServerUrl => string.Empty;
        public bool UseSsl
        {
            get
            {
                return true;
            }
        }
    }
}
