using System.Reflection;
using Melmedex.CFX.Foundation.Data;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	[Command("CreateTurboSetupContainer", Namespace = "Turbo", Exposure = ExposureLevel.Beta)]
	public class CreateTurboSetupContainerCommand : ICommand
	{
		/// <param name="Name">
		/// Name of the new container to create.
		/// </param>
		[Parameter]
		public string Name;

		/// <param name="CreatedContainer">
		/// Return reference to newly created container.
		/// </param>
		[Parameter]
		public Output<DataContainerReference> CreatedContainer;

		/// <summary>
		/// Creates the Turbo Setup container and its source object.
		/// </summary>
		public void Execute(IFullContext context)
		{
			CFXDataObjectContainer turboSetupDataContainer = new CFXDataObjectContainer(Assembly.GetAssembly(typeof(TSBaseAddin)), "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup");
			// The container is added to the project before anything is written to it, so its
			// reference is valid for the output and the lock.
			context.Project.AddContainer(turboSetupDataContainer, Name, TSBaseAddin.ContainerKey);
			// The output is optional, and a caller may leave it unset.
			if (CreatedContainer != null)
			{
				CreatedContainer.Set(turboSetupDataContainer.ContainerReference);
			}
			// A write lock on the container is held while the source object is constructed inside
			// it.
			using (context.ContainerWriteLock(turboSetupDataContainer.ContainerReference))
			{
				// The source object is named after the container with " Source" appended, e.g.
				// "Stage1" gives "Stage1 Source".
				new TurboSetup(Name + " Source", turboSetupDataContainer);
			}
		}
	}
}
