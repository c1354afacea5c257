using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.Data;
using System.Reflection;


namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// This command class creates a new container for a BladeGen blade design (TS Geometry) cell with its
    /// TurboGeometry source object and providers.
    /// </summary>
    [Command("CreateGeometryContainer", Namespace = "Turbo", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Private)]
    public class CreateGeometryContainerCommand : ICommand
    {
        /// <summary>
        /// Name of the new container to create.
        /// </summary>
        [Parameter]
        public string Name;

        /// <summary>
        /// Return reference to newly created container.
        /// </summary>
        [Parameter]
        public Output<DataContainerReference> CreatedContainer;

        public void Execute(IFullContext context)
        {
            var data = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry");
            context.Project.AddContainer(data, Name, TSBaseAddin.ContainerKey);
            if (CreatedContainer != null)
                CreatedContainer.Set(data.ContainerReference);

            TurboGeometry geometry;
            using (context.ContainerWriteLock(data.ContainerReference))
                geometry = new TurboGeometry(Name + " Source", data);

            // As for the mesh cell: preference values first, then the providers.
            geometry.InitPropertiesFromPreferences(context);
            geometry.PopulateProviders(context);
        }
    }
}
