// Stand-in for the outside CFX Foundation library: its command that takes a cell back to its
// initial state (the editor closed, outputs and local files removed, defaults set again).
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.CFX.Foundation.Commands
{
    public static class ReinitializeContainerCommand
    {
        public static void InvokeAndWait(DataContainerReference container) { InvokeAndWait((IFullContext)CurrentContext.AsCommandContext, container); }

        public static void InvokeAndWait(IFullContext context, DataContainerReference container)
        {
            foreach (var reference in context.Project.GetAllDataReferences(container))
            {
                var source = context.Project.Bind(reference) as SourceDataObject;
                if (source == null) continue;
                source.ShutdownSourceDataObject();
                source.ResetData(context);
                source.ResetFinished(context);
            }
        }
    }
}
