using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Addins.Infrastructure.Utilities;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager;

namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
	/// <summary>
	/// File-list rules shared by the task definitions, the sandbox and the synchronizer.
	/// </summary>
	internal static class RsmUtilities
	{
		/// <summary>
		/// The task (job) name of a container: its name, with characters a file or job name cannot hold replaced.
		/// </summary>
		internal static string CreateTaskName(DataContainerReference containerReference)
		{
			if (containerReference == null)
			{
				throw new ArgumentNullException("containerReference");
			}

			string name = containerReference.Name ?? string.Empty;
			foreach (char invalid in Path.GetInvalidFileNameChars())
			{
				name = name.Replace(invalid, '_');
			}

			return name.Replace(' ', '_');
		}

		internal static IEnumerable<JobFileInfo> ConvertTaskInfoListToJobInfoList(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			foreach (TaskFileInfo taskFileInfo in taskFileInfos)
			{
				foreach (JobFileInfo jobFileInfo in taskFileInfo.ConvertToJobFileInfo())
				{
					yield return jobFileInfo;
				}
			}
		}

		internal static IEnumerable<TaskFileInfo> GetExclusionsOnly(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			return FunctionalOperations.Filter(TaskFileInfo.IsTaskFileInfoAnExclusion, taskFileInfos);
		}

		internal static IEnumerable<TaskFileInfo> GetInclusionsOnly(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			return FunctionalOperations.Filter(TaskFileInfo.IsTaskFileInfoAnInclusion, taskFileInfos);
		}

		internal static IEnumerable<TaskFileInfo> GetExternalOnly(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			return FunctionalOperations.Filter(TaskFileInfo.IsTaskFileInfoExternal, taskFileInfos);
		}

		/// <summary>
		/// The path relative to the directory when it lies under it (separators normalised); otherwise the path unchanged.
		/// </summary>
		internal static string GetFilePathRelativeToDirectory(string filePath, string directory)
		{
			if (!PathUtilities.PathIsRelativeToDirectory(filePath, directory))
			{
				return filePath;
			}

			return PathUtilities.NormalizeFilePathForCompare(filePath)
				.Substring(PathUtilities.NormalizeWorkingDirectoryForCompare(directory).Length);
		}

		/// <summary>
		/// The number of directories a relative path goes down: "a.txt" is 0, "sub/a.txt" is 1.
		/// </summary>
		internal static int DepthOfRelativePath(string relativePath)
		{
			return relativePath.Trim(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, '\\')
				.Count(c => c == Path.DirectorySeparatorChar || c == Path.AltDirectorySeparatorChar || c == '\\');
		}

		internal static int DepthOfAbsolutePathRelativeToDirectory(string absolutePath, string directory)
		{
			return DepthOfRelativePath(GetFilePathRelativeToDirectory(absolutePath, directory));
		}

		/// <summary>
		/// External entries must name concrete files: a wildcard would make RSM upload a whole directory.
		/// </summary>
		internal static void AssertNoWildExternals(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			foreach (TaskFileInfo taskFileInfo in GetExternalOnly(taskFileInfos))
			{
				if (taskFileInfo.IsWildCard)
				{
					throw new ArgumentException("External task files can not contain wild cards : " + taskFileInfo.FileName);
				}
			}
		}

		internal static void AssertNoDuplicateTaskFiles(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			var names = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
			foreach (TaskFileInfo taskFileInfo in taskFileInfos)
			{
				if (!names.Add(taskFileInfo.FileName))
				{
					throw new ArgumentException("Duplicate task file : " + taskFileInfo.FileName);
				}
			}
		}

		/// <summary>
		/// Wildcard entries are replaced by one entry per matching file found now; other entries pass unchanged.
		/// </summary>
		internal static IEnumerable<TaskFileInfo> ExpandWildsInTaskFileList(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			foreach (TaskFileInfo taskFileInfo in taskFileInfos)
			{
				if (taskFileInfo.IsWildCard)
				{
					foreach (TaskFileInfo expanded in taskFileInfo.ExpandWildCards())
					{
						yield return expanded;
					}
				}
				else
				{
					yield return taskFileInfo;
				}
			}
		}

		internal static bool JobFileInfoIsNotAnAllFiles(JobFileInfo jobFileInfo)
		{
			return jobFileInfo.FileName != TaskFileInfo.WildFlag;
		}

		/// <summary>
		/// Expands the wildcards and keeps one entry per name and kind; of two, the one with inquire information wins.
		/// </summary>
		internal static IEnumerable<TaskFileInfo> ExpandAndResolveDuplicates(IEnumerable<TaskFileInfo> taskFileInfos)
		{
			return ExpandAndResolveDuplicates(taskFileInfos, (current, duplicate) => current.InquireFileInfo != null || duplicate.InquireFileInfo == null ? current : duplicate);
		}

		internal static IEnumerable<TaskFileInfo> ExpandAndResolveDuplicates(IEnumerable<TaskFileInfo> taskFileInfos, ResolveDuplicatesHandler resolveDuplicates)
		{
			var sorted = new List<TaskFileInfo>(ExpandWildsInTaskFileList(taskFileInfos));
			sorted.Sort(new TaskFileComparer());

			var result = new List<TaskFileInfo>();
			foreach (TaskFileInfo taskFileInfo in sorted)
			{
				TaskFileInfo last = result.Count > 0 ? result[result.Count - 1] : null;
				if (last != null && last.IsDirectory == taskFileInfo.IsDirectory && last.IsExternal == taskFileInfo.IsExternal && last.HaveSameName(taskFileInfo))
				{
					result[result.Count - 1] = resolveDuplicates(last, taskFileInfo);
				}
				else
				{
					result.Add(taskFileInfo);
				}
			}

			return result;
		}

		/// <summary>
		/// The candidates that no exclusion names: an excluded file by its name, an excluded directory with everything below it.
		/// </summary>
		internal static IEnumerable<TaskFileInfo> RemoveExclusions(IEnumerable<TaskFileInfo> candidates, IEnumerable<TaskFileInfo> exclusions)
		{
			var exclusionList = new List<TaskFileInfo>(exclusions);
			return FunctionalOperations.Filter(
				candidate => !exclusionList.Any(exclusion => exclusion.IsDirectory
					? candidate.IsInRelativeDirectory(exclusion.FileName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar) || (candidate.IsDirectory && candidate.HaveSameName(exclusion))
					: !candidate.IsDirectory && string.Equals(
						candidate.FileName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar),
						exclusion.FileName.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar),
						StringComparison.Ordinal)),
				exclusionList.Count == 0 ? candidates : new List<TaskFileInfo>(candidates));
		}
	}
}
