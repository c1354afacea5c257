using Melmedex.Rsm.Client.Core;

namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
	/// <summary>
	/// A thin wrapper around Rsm.Client
	/// </summary>
	public class RsmClientProvider
	{
		/// <summary>
		/// Aborts the job
		/// </summary>
		/// <param name="jobId">
		/// The job ID (job name).
		/// </param>
		public virtual void AbortJob(string jobId)
		{
			// The abort is started but not awaited, so it may still be running or failing after
			// return.
			InteractionFactory.Create().ResumeInteraction(jobId).AbortAsync();
		}

		/// <summary>
		/// Interrupts a job
		/// </summary>
		/// <param name="jobId">
		/// The job ID (job name).
		/// </param>
		public virtual void InterruptJob(string jobId)
		{
			// The interrupt is also started without waiting; failures are not seen here.
			InteractionFactory.Create().ResumeInteraction(jobId).InterruptAsync();
		}
	}
}
