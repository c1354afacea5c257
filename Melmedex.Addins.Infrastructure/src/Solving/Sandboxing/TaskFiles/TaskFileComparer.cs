/*
 * Orders and matches task file entries. Directories sort before files and internal entries before
 * external ones, then shallower paths come first, then ordinal name order, then entries that carry
 * inquire info. Equality needs a zero comparison plus equal, non-null inquire info on both sides,
 * and the hash comes only from the file name.
 */
namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using Melmedex.Addins.Infrastructure.Solving.Rsm;

    #endregion Using Directives

    internal class TaskFileComparer : IComparer<TaskFileInfo>, IEqualityComparer<TaskFileInfo>
    {
        /// <summary>
        /// Both arguments must be non-null, since their properties are read without a check.
        /// </summary>
        public int Compare(TaskFileInfo x, TaskFileInfo y)
        {
            if (x.IsDirectory == y.IsDirectory)
            {
                if (x.IsExternal == y.IsExternal)
                {
                    int depthOfTaskFileX;
                    int depthOfTaskFileY;
                    // IsExternal already matches here, so both sides use the same depth measure:
                    // relative names for internal entries, absolute names measured against each
                    // entry's own root for external ones.
                    if (x.IsExternal == false)
                    {
                        depthOfTaskFileX = RsmUtilities.DepthOfRelativePath(x.FileName);
                        depthOfTaskFileY = RsmUtilities.DepthOfRelativePath(y.FileName);
                    }
                    else
                    {
                        depthOfTaskFileX = RsmUtilities.DepthOfAbsolutePathRelativeToDirectory(x.FileName, x.RootDirectory);
                        depthOfTaskFileY = RsmUtilities.DepthOfAbsolutePathRelativeToDirectory(y.FileName, y.RootDirectory);
                    }

                    if (depthOfTaskFileX < depthOfTaskFileY)
                    {
                        return -1;
                    }

                    if (depthOfTaskFileX > depthOfTaskFileY)
                    {
                        return 1;
                    }

                    // depths are the same, compare on lexigrophic depth
                    var nameComparison = string.Compare(x.FileName, y.FileName, StringComparison.Ordinal);

                    if (nameComparison != 0)
                    {
                        return nameComparison;
                    }

                    // names are the same, check for specialness
                    if (x.InquireFileInfo != null && y.InquireFileInfo == null)
                    {
                        return -1;
                    }

                    if (x.InquireFileInfo == null && y.InquireFileInfo != null)
                    {
                        return 1;
                    }

                    return 0;
                }

                // Internal and external entries differ here, so the external one sorts last.
                if (x.IsExternal)
                {
                    return 1;
                }

                return -1;
            }

            // Exactly one of the two is a directory, and it sorts first.
            return x.IsDirectory ? -1 : 1;
        }

        /// <summary>
        /// Two entries without inquire info are never equal, even with identical names, so a set
        /// using this comparer keeps each of them.
        /// </summary>
        public bool Equals(TaskFileInfo x, TaskFileInfo y)
        {
            if ((Compare(x, y) == 0) &&
                x.InquireFileInfo != null &&
                y.InquireFileInfo != null &&
                x.InquireFileInfo.Equals(y.InquireFileInfo))
            {
                return true;
            }

            return false;
        }

        public int GetHashCode(TaskFileInfo obj)
        {
            // Entries that are equal share the same name, so the hash is taken from the name.
            return obj.FileName == null ? 0 : obj.FileName.GetHashCode();
        }
    }
}
