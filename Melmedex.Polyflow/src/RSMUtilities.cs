/*
 * Supplies the batch file names and file lists used when submitting Polyflow jobs. The four names
 * match the literals PolyScriptFile writes and deletes. Both list methods return a new list with
 * one wildcard entry, "*", of type FileType.Output.
 */
using Melmedex.Core.Locale;
using Melmedex.JobManager;
using Melmedex.JobManager.Data;
using System.Collections.Generic;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// A collection of methods to assist with attaching to and sending
    /// jobs to the compute manager.
    /// </summary>
    static class RSMUtilities
    {
        internal const string Windows32BatchFileName = "polyflowWin32.bat";
        internal const string Windows64BatchFileName = "polyflowWin64.bat";
        internal const string WindowsBatchFileName = "polyflowWin.bat";
        internal const string UnixBatchFileName = "polyflowUnix.bat";

        /// <summary>
        /// Returns a new list on each call, so a caller can add entries without affecting other
        /// callers.
        /// </summary>
        internal static List<JobFileInfo> GetStandardInputFiles()
        {
            var assoc = new List<JobFileInfo>();
            assoc.Add(new JobFileInfo("*", Melmedex.JobManager.FileType.Output));
            return assoc;
        }

        /// <summary>
        /// Has the same content as GetStandardInputFiles but is built separately, so the two lists
        /// are independent.
        /// </summary>
        internal static List<JobFileInfo> GetStandardOutputFiles()
        {
            var assoc = new List<JobFileInfo>();
            assoc.Add(new JobFileInfo("*", Melmedex.JobManager.FileType.Output));
            return assoc;
        }
    }
}
