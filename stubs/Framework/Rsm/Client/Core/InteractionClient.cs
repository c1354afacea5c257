// Host stand-in: a client of the remote solve manager.
namespace Melmedex.Rsm.Client.Core
{
    public class InteractionClient
    {
        public JobInteraction ResumeInteraction(string jobId) { return new JobInteraction(jobId); }
    }
}
