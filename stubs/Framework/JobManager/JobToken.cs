// Host stand-in: the id of a job submitted to the job manager.
namespace Melmedex.JobManager
{
    public class JobToken
    {
        public JobToken(string id) { Id = id; }
        public string Id { get; private set; }

        /// <summary>A task id is a job token when it is not empty; the stand-in has no cluster configuration.</summary>
        public static bool TryParse(string taskId, out JobToken jobToken, out string clusterConfiguration, out bool isClusterConfigurationAvailable)
        {
            jobToken = string.IsNullOrEmpty(taskId) ? null : new JobToken(taskId);
            clusterConfiguration = null;
            isClusterConfigurationAvailable = true;
            return jobToken != null;
        }

        public override bool Equals(object obj) { return obj is JobToken other && other.Id == Id; }
        public override int GetHashCode() { return Id == null ? 0 : Id.GetHashCode(); }
        public override string ToString() { return Id; }
        public static bool operator ==(JobToken a, JobToken b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(JobToken a, JobToken b) { return !(a == b); }
    }
}
