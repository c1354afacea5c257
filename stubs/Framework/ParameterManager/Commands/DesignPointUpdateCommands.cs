// Host stand-in: the parameter set's commands that switch the base design point and update a design point,
// publishing the design point events (topic "DesignPoint", source "ParameterContainer") the add-ins subscribe to.
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Events;
using Melmedex.ParameterManager.Data;
using Melmedex.ParameterManager.Queries;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Events;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.ParameterManager.Commands
{
    /// <summary>Makes a design point the base one: its values become the project's current values.</summary>
    [Command("SetBaseDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class SetBaseDesignPointCommand : ICommand
    {
        [Parameter] public DataReference DesignPoint;

        public void Execute(IFullContext context)
        {
            var previous = GetBaseDesignPointQuery.InvokeAndWait(context);
            if (Equals(previous, DesignPoint)) return;
            HostEvents.Publish("DesignPointAboutToChange", "DesignPoint", "ParameterContainer", "ChangeBaseDesignPoint", true, "DesignPoint", DesignPoint);
            foreach (var designPoint in ParameterEntity.Parameters(context.Project).GetDataObjectsByType<DesignPointEntity>())
                designPoint.IsBase = designPoint.GetDataReference().Equals(DesignPoint);
            HostEvents.Publish("DesignPointChanged", "DesignPoint", "ParameterContainer", "DesignPoint", DesignPoint,
                "EventArgs", new DesignPointChangedEventArgs(context, ActionState.Completed, previous));
        }

        public static void InvokeAndWait(IProtectedContext context, DataReference DesignPoint)
        {
            context.InvokeAsync(new SetBaseDesignPointCommand { DesignPoint = DesignPoint }).Wait();
        }
    }

    /// <summary>
    /// Updates a design point: asks the add-ins (a remote update is one they may refuse), makes it the base design
    /// point, updates every component of the schematic, tells the add-ins it is updated, then returns to the base
    /// design point it had. The stand-in updates in the foreground whatever the update option.
    /// </summary>
    [Command("UpdateDesignPoint", Exposure = ExposureLevel.Public)]
    public partial class UpdateDesignPointCommand : ICommand
    {
        [Parameter] public DataReference DesignPoint;
        [Parameter(IsOptional = true)] public bool IsRemoteUpdate;

        public void Execute(IFullContext context)
        {
            HostEvents.Publish("UpdateRequested", "DesignPoint", "ParameterContainer", "IsRemoteUpdate", IsRemoteUpdate);
            if (context.CancellationStatus == CommandCancellationStatus.Cancelled) return;
            var previous = GetBaseDesignPointQuery.InvokeAndWait(context);
            SetBaseDesignPointCommand.InvokeAndWait(context, DesignPoint);
            foreach (var system in GetAllSystemsQuery.InvokeAndWait(context).ToList())
                foreach (var component in context.Project.Bind<SystemEntity>(system).Components)
                    UpdateComponentCommand.InvokeAndWait(context, component);
            HostEvents.Publish("DesignPointUpdated", "DesignPoint", "ParameterContainer", "DesignPoint", DesignPoint);
            SetBaseDesignPointCommand.InvokeAndWait(context, previous);
        }
    }
}
