using Melmedex.Addins.Infrastructure.Solving.Sandboxing.TaskFiles;

namespace Melmedex.Addins.Infrastructure.Solving.Rsm
{
	/// <summary>
	/// Picks one of two file map entries that were found to be duplicates.
	/// </summary>
	/// <param name="current">The current file map entry.</param>
	/// <param name="duplicate">The duplicate file map entry.</param>
	/// <returns>The <see cref="TaskFileInfo"/> that is accepted as the winner.</returns>
	internal delegate TaskFileInfo ResolveDuplicatesHandler(TaskFileInfo current, TaskFileInfo duplicate);
}
