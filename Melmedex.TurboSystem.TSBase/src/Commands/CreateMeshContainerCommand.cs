using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.CFX.Foundation.Data;
using Melmedex.TurboSystem.TSBase.Data;
using System.Reflection;


namespace Melmedex.TurboSystem.TSBase.Commands
{
    #region ICommand.SdocsBegin

    /// <summary>
    /// This command class creates a new container for a TurboMesh cell which stores the data for generating the mesh.
    /// </summary>
    [Command("CreateMeshContainer", Namespace="Turbo", Exposure=Melmedex.Core.DataSpecs.ExposureLevel.User)]
    public class CreateMeshContainerCommand : ICommand
    {
        #region arguments from the XML command description.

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

        #endregion

        public void Execute(IFullContext context)
        {
            var data = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh");
            // The project may adjust the requested name, so the name it actually assigned is read
            // back instead of reusing Name.
            var containerName = context.Project.AddContainer(data, Name, TSBaseAddin.ContainerKey).Name;

            // CreatedContainer is optional; it is null when the caller did not ask for a
            // reference.
            if (CreatedContainer != null)
                CreatedContainer.Set(data.ContainerReference);

            TurboMesh mesh;
            // The mesh is built inside the new container, so it takes the container's write lock,
            // released right after construction.
            using (context.ContainerWriteLock(data.ContainerReference))
                mesh = new TurboMesh(Name + " Source", data);

            // Preference values go in first, before the providers are filled from the context.
            mesh.InitPropertiesFromPreferences(context);
            mesh.PopulateProviders(context);
        }
    }
    #endregion
}
