/*
 * Completion event data built from a job status event, keeping that event's job status.
 */
using System.Linq;

using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
	public class RsmInquireCompletedEventArgs : InquireCompletedEventArgs
	{
		private readonly JobStatus jobStatus;


		internal RsmInquireCompletedEventArgs(JobStatusEventArgs jobStatusEventArgs)
			: base(jobStatusEventArgs.SpecialTags.First())
		{
			jobStatus = jobStatusEventArgs.JobStatus;
		}

		public JobStatus JobStatus
		{
			get { return jobStatus; }
		}
	}
}
