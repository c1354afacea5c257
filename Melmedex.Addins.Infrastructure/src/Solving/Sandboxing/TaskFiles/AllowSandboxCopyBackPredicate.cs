namespace Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles
{
    /// <summary>
    ///     A function that checks whether a given task file info should be copied from the sandbox to the owner.
    /// </summary>
    /// <param name="currentTaskFileInfo">TaskFileInfo to check</param>
    /// <param name="sourceDirectory">The working directory of the sandbox</param>
    /// <param name="destinationDirectory">The working directory of the sandbox's owner</param>
    /// <returns>True if allowed, false if not</returns>
    public delegate bool AllowSandboxCopyBackPredicate(TaskFileInfo currentTaskFileInfo, string sourceDirectory,
        string destinationDirectory);
}
