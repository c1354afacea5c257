/*
 * Asks the remote solve manager about a job by its ID and reports whether it has finished or
 * exists; any exception during the completion query is reported as finished.
 */
using Melmedex.Rsm.Client.Core;


namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
	public static class AddinRsmUtilities
	{
		public static bool IsRemoteJobComplete(string jobId)
		{
			try
			{
				return InteractionFactory.Create().ResumeInteraction(jobId).QueryStatusAndWait().IsTerminal;
			}
			catch
			{
				return true;
			}
		}

        public static bool RemoteJobExists(string jobId)
		{
			return InteractionFactory.Create().ResumeInteraction(jobId).QueryStatusAndWait().Exists;
		}
    }
}
