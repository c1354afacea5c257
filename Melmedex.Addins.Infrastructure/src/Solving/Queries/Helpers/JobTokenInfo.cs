using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Queries.Helpers
{
    /// <summary>
    /// Container for information gathered from a job token id.
    /// </summary>
    internal class JobTokenInfo
    {
        #region Constructors

        /// <summary>
        /// This is only a container and does not check that the flags agree. For example,
        /// jobTokenParseSuccessful can be false while jobToken is null.
        /// </summary>
        internal JobTokenInfo(JobToken jobToken, string clusterConfiguration, bool isClusterConfigurationAvailable, bool jobTokenParseSuccessful)
        {
            JobToken = jobToken;
            // Stored as given; it may be null or empty when TryParse could not determine a cluster
            // configuration. Callers treat an empty value as a finished job.
            ClusterConfiguration = clusterConfiguration;
            // This can be true even when the job was not found, so it does not by itself mean the
            // token is usable.
            IsClusterConfigurationAvailable = isClusterConfigurationAvailable;
            JobTokenParseSuccessful = jobTokenParseSuccessful;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets the Job Token.  There may not be a JobToken if the cluster could not be contacted or the 
        /// TaskID could not be parsed.
        /// </summary>
        internal readonly JobToken JobToken;

        /// <summary>
        /// The cluster configuration.  It may be null if the cluster could not be contacted.  
        /// In this case, the taskId is the cluster configuration.
        /// </summary>
        internal readonly string ClusterConfiguration;

        /// <summary>
        /// Gets a boolean stating if the cluster configuration was available for use in Rsm.  The cluster
        /// was available if an attempt to contact it was successful even if the job was not found.
        /// </summary>
        internal readonly bool IsClusterConfigurationAvailable;

        /// <summary>
        /// Gets a boolean stating if the task id parsed into a JobToken successfully.
        /// </summary>
        internal readonly bool JobTokenParseSuccessful;

        #endregion
    }
}
