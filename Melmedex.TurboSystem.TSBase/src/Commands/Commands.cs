/*
 * Defines two public "Turbo" commands that each act on one project cell. ReadTurboSetupFile finds
 * the cell's first TurboSetup data object under a read lock, fails if there is none, and then has
 * that object read the given case file. RefreshMesh first checks the cell's first upstream
 * component and refuses to refresh if that component is shared. It then refreshes the cell's first
 * TurboMesh, wrapping the refresh in an edit session when the mesh uses init CCL.
 */
using System.CodeDom.Compiler;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Queries;
using Melmedex.Utilities;
using Melmedex.TurboSystem.TSBase.Data;

namespace Melmedex.TurboSystem.TSBase.Commands
{
    [Command("ReadTurboSetupFile", Namespace="Turbo", Exposure = ExposureLevel.Public)]
    public partial class ReadTurboSetupFileCommand : ICommand
    {
        /// <summary>
        /// Container representing the cell to read the file into
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        /// <summary>
        /// File path for the Turbo Setup case file
        /// </summary>
        [Parameter]
        public string Filename;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Command context of the project.</param>
        public void Execute(IFullContext context)
        {
            TurboSetup turboSetup = null;
            using (context.ContainerReadLock(this.Container))
            {
                // The container is looked up with the add-in's container key.
                var dos = ((DataObjectContainer)context.Project.GetContainerObject(this.Container, TSBaseAddin.ContainerKey)).GetDataObjectsByType<TurboSetup>();

                // Only the first TurboSetup in enumeration order is used; any others in the cell
                // are ignored.
                foreach (TurboSetup setup in dos)
                {
                    turboSetup = setup;
                    break;
                }
            }
            if (turboSetup == null)
            {
                throw new System.IO.InvalidDataException("No TurboSetup object found in Turbo Setup cell.");
            }

            // ReadCase runs after the read lock has been released, so the lock covers only finding
            // the object.
            turboSetup.ReadCase(context, this.Filename);
        }
    }

    /// <summary>
    ///  Command to refresh upstream data in the current Turbo Mesh item.
    /// </summary>
    [Command("RefreshMesh", Namespace="Turbo", Exposure = ExposureLevel.Public)]
    public class RefreshMeshUpstreamDataCommand : ICommand
    {
        /// <summary>
        /// Command argument containing the CFXPhysics item to be opened.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">Command context of the project.</param>
        public void Execute(IFullContext context)
        {
            DataObjectContainer existingContainer = context.Project.GetContainerObject(this.Container, TSBaseAddin.ContainerKey) as DataObjectContainer;

            // The query result can be null or empty; in that case no sharing check is made and the
            // refresh goes ahead.
            var upstreamRefs = GetComponentsForContainerQuery.InvokeAndWait(context, this.Container, false);
            bool isSharingMismanaged = false;

            if (upstreamRefs != null && upstreamRefs.Count > 0)
            {
                var reference = upstreamRefs.First();
                using (context.ContainerReadLock(reference.Container))
                {
                    // Only the first upstream reference is checked, and any DataSharing value
                    // other than None counts as shared.
                    isSharingMismanaged = (ComponentShare)context.Project.GetProperty(reference, "DataSharing") != ComponentShare.None;
                }
            }

            if (isSharingMismanaged)
            {
                // The container reference is attached to the exception before it is thrown.
                var ex = new UserReadableFailureException(Message.Format("A shared cell cannot be refreshed directly.  Use update instead."));
                ex.SetDataContainerReference(this.Container);
                throw ex;
            }

            TurboMesh turboMesh = null;
            // As in ReadTurboSetupFile, only the first TurboMesh found is refreshed.
            foreach (TurboMesh dataObject in existingContainer.GetDataObjectsByType<TurboMesh>())
            {
                turboMesh = dataObject;
                break;
            }

            // With init CCL, the refresh runs between EditMeshCommand and an "Exit" call on the
            // same container, so the mesh is refreshed inside an edit session that is then closed.
            if (turboMesh.UseInitCCL)
            {
                EditMeshCommand.InvokeAndWait(context, Container, false, false);
                turboMesh.Refresh(context);
                context.InvokeMethodAndWait(Container, "Exit", new ArgumentDictionary());
            }
            else
            {
                turboMesh.Refresh(context);
            }
        }
    }
}
