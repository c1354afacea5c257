/*
 * Copies the files described by a set of TaskFileInfo objects into a working directory, within an
 * IFullContext.
 */
#region

using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;
using Melmedex.Core.Commands;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    internal interface ICopyInProgressFilesToWorkingDirectory
    {
        void CopyInProgressFilesToWorkingDirectory(IEnumerable<TaskFileInfo> taskFileInfoObjectsForFilesToCopy,
            IFullContext context);
    }
}
