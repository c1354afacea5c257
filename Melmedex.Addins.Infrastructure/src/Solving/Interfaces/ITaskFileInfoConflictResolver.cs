#region USING

using Melmedex.Addins.Infrastructure.Solving.Sandboxing.ConflictResolution;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

#endregion

namespace Melmedex.Addins.Infrastructure.Solving.Interfaces
{
    /// <summary>
    ///     The interface definition for objects that provide functionality to resolve conflicts that
    ///     arise between different tasks when adding files to a shared sandbox. A conflict will occur
    ///     if two files share the same path in a sandbox but do not match in contents.
    /// </summary>
    public interface ITaskFileInfoConflictResolver
    {
        /// <summary>
        ///     Method invoked where a conflict between the contents of file at predetermined path in a sandbox
        ///     and of a file with the same path coming from another task has been discovered.
        /// </summary>
        /// <param name="conflictResolutionContext">Context object with information about an error</param>
        /// <param name="conflictingTaskFileInfo">
        ///     <c>TaskFileInfo</c> that conflicted on the publication path
        /// </param>
        /// <returns>
        ///     The winning <see cref="TaskFileInfo" />, if you allow the conflict to be automatically resolved. 
        /// </returns>
        TaskFileInfo ResolveConflict(ConflictResolutionContext conflictResolutionContext,
            TaskFileInfo conflictingTaskFileInfo);
    }
}
