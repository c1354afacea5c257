// Host stand-in: what the host knows of a component's state where its template has no status query: whether its
// update ran, and whether it or its upstream changed since.
using System;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.ProjectSchematic.Data;

namespace Melmedex.ProjectSchematic
{
    public static class ComponentStates
    {
        /// <summary>After a command ran to its end: a component template's update command marks its container's component updated.</summary>
        public static void CommandRan(IQueryContext context, object command)
        {
            var app = Melmedex.Framework.HostApplication.Current;
            if (app == null || !app.TemplateRepository.ComponentTemplates.Any(t => t.UpdateCommand == command.GetType())) return;
            var parameter = CommandManager.GetParameters(command.GetType()).FirstOrDefault(p => p.Name == "Container");
            var component = parameter == null ? null : Schematic.ComponentOf(context, CommandManager.GetValue(parameter, command) as DataContainerReference);
            if (component != null) component.LastUpdated = DateTime.UtcNow.Ticks;
        }

        /// <summary>Unattempted before the container's update ran, needing an update when it changed since, a refresh when an
        /// upstream container changed or updated since, else up to date.</summary>
        public static State Of(IQueryContext context, DataContainerReference container)
        {
            long updated = Updated(context, container);
            if (updated == 0) return State.Unattempted;
            if (context.Project.GetLastModificationTime(container) > updated) return State.NeedsUpdate;
            if (Schematic.Sources(context, container).SelectMany(p => p.Value).Any(s => context.Project.GetLastModificationTime(s) > updated || Updated(context, s) > updated))
                return State.RefreshRequired;
            return State.UpToDate;
        }

        static long Updated(IQueryContext context, DataContainerReference container)
        {
            var component = Schematic.ComponentOf(context, container);
            return component == null ? 0 : component.LastUpdated;
        }
    }
}

namespace Melmedex.ProjectSchematic.Data
{
    public partial class ComponentEntity
    {
        /// <summary>When the component's update last ran (ticks; 0: never).</summary>
        [Spec] public long LastUpdated;
    }
}
