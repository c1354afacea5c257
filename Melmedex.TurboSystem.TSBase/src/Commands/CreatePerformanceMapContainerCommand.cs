/*
 * Creates a performance map data container in the current project, registers it under the addin's
 * container key, reports its reference through the optional output, and then builds an initial
 * performance map inside it while holding a write lock on that container.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataSpecs;
using Melmedex.CFX.Foundation.Data;
using System.Reflection;
using Melmedex.TurboSystem.TSBase.Data;
namespace Melmedex.TurboSystem.TSBase.Commands
{
[Command("CreatePerformanceMapContainer", Namespace = "Turbo", Exposure = ExposureLevel.Private)]
    public class CreatePerformanceMapContainerCommand : ICommand
    {
        #region Arguments
        /// <summary>Name of the new container to create.</summary>
     	[Parameter]
        public string Name;
        /// <summary>Return reference to newly created container.</summary>
    	[Parameter]
        public Output<DataContainerReference> CreatedContainer;	
		#endregion
        public void Execute(IFullContext context)
        {
            var newContainer = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS PerformanceMap");
            context.Project.AddContainer(newContainer, Name, TSBaseAddin.ContainerKey);
            // When CreatedContainer is null, the container is still created and added, but no
            // reference is reported.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(newContainer.ContainerReference);
            }
            using (context.ContainerWriteLock(newContainer.ContainerReference))
            {
                // The new map is named from the container name, so Name "Main" yields "Main
                // Source", and it is given the new container.
                new Data.PerformanceMap(Name + " Source", newContainer);
            }
        }
    }
}
