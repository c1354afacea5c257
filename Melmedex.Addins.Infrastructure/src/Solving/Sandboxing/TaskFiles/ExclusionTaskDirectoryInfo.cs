/*
 * Represents a directory, or a wildcard over directories, whose contents are dropped from a task's
 * file list. RemoveExclusions in RsmUtilities treats as excluded any entry whose name lies under
 * such a directory, and any directory of the same name. Every factory override builds another
 * exclusion directory, so copies, re-rooted entries and wildcard expansions keep their excluding
 * kind.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;

    #endregion Using Directives

    /// <summary>
    /// A directory (or wildcard) left out, with everything below it, of a list of inputs or outputs.
    /// </summary>
    public class ExclusionTaskDirectoryInfo : TaskDirectoryInfo
    {
        /// <summary>
        /// The inquire info is never null, so the default rule of ExpandAndResolveDuplicates keeps
        /// this entry over a same-named entry of the same kind that has none.
        /// </summary>
        internal ExclusionTaskDirectoryInfo(IOwnWorkingDirectory workingDirectory, string directoryName)
            : base(workingDirectory, directoryName, new InquireFileInfo(ExclusionTaskFileInfo.Tag))
        {
        }

        internal override bool IsExclusion
        {
            get { return true; }
        }

        /// <summary>
        /// A wildcard yields the matching directories as directory exclusions and the matching files beside them as file exclusions.
        /// </summary>
        internal override IEnumerable<TaskFileInfo> ExpandWildCards()
        {
            foreach (var directory in GetDirectories())
            {
                // Each name is made relative to RootDirectory; a path outside it is kept whole by
                // GetFilePathRelativeToDirectory.
                yield return new ExclusionTaskDirectoryInfo(Owner, RsmUtilities.GetFilePathRelativeToDirectory(directory.FullName, RootDirectory));
            }

            foreach (var file in GetMatchingFiles(RootDirectory))
            {
                yield return new ExclusionTaskFileInfo(Owner, RsmUtilities.GetFilePathRelativeToDirectory(file.FullName, RootDirectory));
            }
        }

        internal override TaskFileInfo NewReRootedTaskFile(IOwnWorkingDirectory workingDirectory)
        {
            return new ExclusionTaskDirectoryInfo(workingDirectory, DestinationFileName);
        }

        internal override TaskFileInfo NewTaskFileInfo(IOwnWorkingDirectory workingDirectory, string fileName)
        {
            return new ExclusionTaskDirectoryInfo(workingDirectory, fileName);
        }

        internal override TaskFileInfo CloneTaskFile(IOwnWorkingDirectory newWorkingDirectory, string fileName)
        {
            return new ExclusionTaskDirectoryInfo(newWorkingDirectory, fileName);
        }
    }
}
