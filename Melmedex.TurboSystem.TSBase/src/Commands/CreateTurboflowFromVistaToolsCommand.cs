using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Commands;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Commands
{
	/// <summary>
	/// <para>
	/// This command class creates new Turbo Setup, Geometry (BladeGen or BladeEditor) and Turbomachinery Fluid Flow systems.
	/// The new systems appear on the project schematic. The Turbo Setup and Geometry components are updated.
	/// The Turbo Fluid Flow system components are initialised and the Turbo Mesh component is connected to the upstream Geometry.  
	/// </para>
	/// </summary>
	[Command("CreateTurboflowFromVistaTools", Namespace = "Turbo", Exposure = ExposureLevel.Physics)]
	[DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateTurboflow")]
	public partial class CreateTurboflowFromVistaToolsCommand : ICommand
	{
		/// <param name="Container">
		/// Container representing the Blade Design cell.
		/// </param>
		[Parameter]
		public DataContainerReference Container;

		/// <param name="UseBladegen">
		/// Indicates whether to use a Bladegen cell or a BladeEditor(Geometry) cell
		/// </param>
		[Parameter(IsOptional = true, Default = false)]
		public bool UseBladegen;

		/// <summary>
		/// Executes the command
		/// </summary>
		public void Execute(IFullContext context)
		{
			// Only the "Win32" and "Win64" platform names pass this check; any other platform
			// fails before a single system is created.
			if (ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
			{
				UserReadableFailureException userReadableFailureException = new UserReadableFailureException(Message.Format("This command is only available on Windows platforms."));
				// Attaching the Blade Design container ties the failure to that cell.
				userReadableFailureException.SetDataContainerReference(Container);
				throw userReadableFailureException;
			}
			// The Turbo Setup is created and updated first, since operating points, the
			// performance map and the mesh are all derived from it further down.
			DataContainerReference turboSetupContainer = CreateTurboSetupFromVistaToolsCommand.InvokeAndWait(context, Container);
			UpdateTurboSetupCommand.InvokeAndWait(context, turboSetupContainer);
			DataContainerReference geometryContainer;
			// The Bladegen path and the Geometry path each yield the container that the mesh is
			// later linked to.
			if (UseBladegen)
			{
				geometryContainer = CreateBladeDesignFromVistaToolsCommand.InvokeAndWait(context, Container);
				UpdateBladeDesignCommand.InvokeAndWait(context, geometryContainer);
			}
			else
			{
				geometryContainer = CreateGeometryFromVistaToolsCommand.InvokeAndWait(context, Container);
				// This takes the first component of the geometry container and assumes at least
				// one exists; an empty list throws here.
				UpdateComponentCommand.InvokeAndWait(GetComponentsForContainerQuery.InvokeAndWait(geometryContainer, false)[0], true);
			}
			// Operating points are written before the performance map is built from the same Turbo
			// Setup.
			WriteOperatingPointsToParameterManagerCommand.InvokeAndWait(context, turboSetupContainer);
			// The returned reference is the template used to find the Turbo Mesh container of the
			// new flow system.
			DataReference meshTemplate = CreatePerformanceMapFromTurboSetupCommand.InvokeAndWait(context, turboSetupContainer);
			DataContainerReference meshContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context, meshTemplate, "Turbo Mesh");
			DataReference geometryComponent = GetComponentsForContainerQuery.InvokeAndWait(context, geometryContainer, false)[0];
			DataReference meshComponent = GetComponentsForContainerQuery.InvokeAndWait(context, meshContainer, false)[0];
			// Linking the mesh to the geometry comes last, once both systems exist; only the first
			// component of each container is used.
			AddSourceToComponentCommand.InvokeAndWait(context, geometryComponent, meshComponent);
		}
	}
}
