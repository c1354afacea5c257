using Melmedex.Core.DataModel;
using Melmedex.Core.Commands;
using Melmedex.Core.Events;
using System.ComponentModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    /// <summary>
    /// <para>
    /// This command class creates a new Turbo Setup system, a new geometry component (BladeGen or BladeEditor) and a Vista TF system.
    /// The geometry and Vista TF systems are linked appropriately and inputs populated appropriately ready for update.
    /// </para>
    /// </summary>
    [Command("CreateTFFromVistaTools", Namespace = "Turbo")]
    [DataContainerMethodForJournaling("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD", "CreateTF")]
    public partial class CreateTFFromVistaToolsCommand : ICommand
    {
        /// <summary>
        /// Container representing the Blade Design cell.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// Indicates whether to use a Bladegen cell or a BladeEditor(Geometry) cell
        /// </summary>
        [Parameter(Default = false, IsOptional = true)]
        public bool UseBladegen;

        /// <summary>
        /// Validates the command arguments and executes the command functionality.
        /// </summary>
        /// <param name="context">The command invocation context. This context may be disposed
        /// when execution is complete.</param>
        /// <exception cref="CommandException">A problem occurred during execution, such as failing to create a Vista TF analysis system, create a geometry component (BladeGen or BladeEditor), copy block and spool data to Vista TF, update the geometry component and create a design point for the Vista TF run.</exception>
        /// <exception cref="UserReadableFailureException">A problem occurred while the command was running that can be described in terms of the menu interface.</exception>    
        public void Execute(IFullContext context)
        {
            // Only the two platform strings "Win32" and "Win64" pass; any other platform value
            // stops the command before any cell is created.
            if (Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win32" && 
                Melmedex.Utilities.ApplicationConfiguration.DefaultConfiguration.Platform != "Win64")
            {
                var ex = new UserReadableFailureException(Melmedex.Core.Locale.Message.Format("This command is only available on Windows platforms."));
                // Attaching the design cell reference ties the user-facing failure to the cell the
                // command was invoked on.
                ex.SetDataContainerReference(Container);
                throw ex;
            }
            // The Turbo Setup cell is created and updated first because the throughflow system is
            // created from it later.
            var TSCellRef = CreateTurboSetupFromVistaToolsCommand.InvokeAndWait(context, Container);
            UpdateTurboSetupCommand.InvokeAndWait(context, TSCellRef);

            DataContainerReference geoCell;
            // UseBladegen defaults to false, so the geometry cell is built with the BladeEditor
            // path unless BladeGen is requested.
            if (UseBladegen)
            {
                geoCell = CreateBladeDesignFromVistaToolsCommand.InvokeAndWait(context, Container);
                UpdateBladeDesignCommand.InvokeAndWait(context, geoCell);
            }
            else    
            {
                geoCell = CreateGeometryFromVistaToolsCommand.InvokeAndWait(context, Container);
                // The geometry cell is updated through its first component; this assumes the query
                // returns at least one component, otherwise indexing throws.
                Melmedex.ProjectSchematic.Commands.UpdateComponentCommand.InvokeAndWait(Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(geoCell)[0]);
            }
            
            

            // The throughflow system is created only after both the setup and geometry updates
            // have finished.
            var VistaTFCellRef = CreateThroughflowFromTurboSetupCommand.InvokeAndWait(context, TSCellRef);

            // Link Components
            DataReference targetComponentRef = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, geoCell)[0];
            // Both component lookups take element zero, so each cell is expected to own at least
            // one component.
            DataReference sourceComponentRef = Melmedex.ProjectSchematic.Queries.GetComponentsForContainerQuery.InvokeAndWait(context, VistaTFCellRef)[0];
            // The link is added after all cells exist, leaving the analysis ready to run without
            // updating it here.
            Melmedex.ProjectSchematic.Commands.AddSourceToComponentCommand.InvokeAndWait(context, targetComponentRef, sourceComponentRef);
        }
    }
}
