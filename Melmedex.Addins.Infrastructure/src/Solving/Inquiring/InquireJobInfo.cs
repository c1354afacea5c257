/*
 * Holds per-job inquiry state: a task file list created with the object, and a replaceable timer.
 */
using System.Collections.Generic;
using System.Timers;

using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

namespace Melmedex.Addins.Infrastructure.Solving.Inquiring
{
	internal class InquireJobInfo
	{
		public readonly List<TaskFileInfo> FileInfoObjects = new List<TaskFileInfo>();
		public Timer Timer { get; set; }
	}
}
