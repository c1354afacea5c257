// Host stand-in: members part 005 calls.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ProjectSchematic.Commands
{
    public static partial class UpdateComponentCommand
    {
        /// <summary>Updates a component and waits (force: even when up to date; updateUpstream: sources first).</summary>
        public static void InvokeAndWait(IFullContext context, DataReference component, bool force, bool updateUpstream)
        {
            InvokeAsync(context, context.ProgressMonitor, component, force, updateUpstream, UpdateContinuation.Continue).WaitForSuspendOrComplete(null, -1);
        }

        public static void InvokeAndWait(DataReference component, bool force) { InvokeAndWait(CurrentContext.AsWriteContext, component, force, true); }
    }
}
