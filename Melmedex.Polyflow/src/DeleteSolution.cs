/*
 * Deletes a Polyflow solution from its data container as a journaled command. It first backs up
 * the container's files, then looks up each solution-related data object, any of which may be
 * absent. Present objects have their files, result connections and external-data output reset
 * first. Every object found is then deleted from the container under a single write lock. Console
 * banners mark the start and end of the run.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

namespace Melmedex.Polyflow
{
    [Command("DeleteSolution", Namespace = "Polyflow", Exposure = Core.DataSpecs.ExposureLevel.Essential)]
    [DataContainerMethodForJournalingAttribute("Melmedex.Polyflow.Addin:PolyflowSolution", "DeleteSolution")]
    public class DeleteSolution : ICommand
    {
        /// <summary>
        /// Identifies the solution container. Every lookup below is keyed on it, except the
        /// external-data setup, which uses the resolved container's own reference.
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        public void Execute(IFullContext context)
        {
            PFLContainer polyflowSolContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as PFLContainer;
            System.Console.WriteLine(" *****  STARTING DELETE POLYFLOW SOLUTION  *****");

            // The backup runs before any object below is reset or deleted.
            string filter = "*";
            Addin.BackupFiles(context, Container, filter);

            // Each lookup may yield null. Every later step checks for null and skips absent
            // objects, so a partly set up solution can still be deleted.
            PolyflowSolution polyflowResObj = (PolyflowSolution)Utilities.GetPolyflowResObject(Container, context);
            PolyflowPost polyflowPostObj = (PolyflowPost)Utilities.GetPolyflowPostObject(Container, context);
            PolyflowRc polyflowRCObj = (PolyflowRc)Utilities.GetPolyflowRcObject(Container, context);
            Melmedex.Addins.Infrastructure.Solving.Data.SolverTask solverTask = Melmedex.Addins.Infrastructure.Solving.Data.SolverTask.GetSolverTaskDataObject(polyflowSolContainer, false);
            PolyflowTransferMesh polyflowTransferMesh = (PolyflowTransferMesh)Utilities.GetPolyflowTransferMeshObject(Container, context);
            ExternalDataOutput externalDataOutput = (ExternalDataOutput)Utilities.GetExternalDataOutputObject(Container, context);
            ExternalDataSetupDataTransferProvider externalDataSetup = (ExternalDataSetupDataTransferProvider)Utilities.GetExternalDataSetupObject(polyflowSolContainer.ContainerReference, context);


            // Resets happen outside the write lock and before deletion, while the objects are
            // still in the container.
            if (polyflowResObj != null)
            {
                polyflowResObj.ReleaseUpstreamDataConnection(context);
                polyflowResObj.ResetListingFile(context);
            }

            if (polyflowPostObj != null)
            {
                polyflowPostObj.ResetCFXFile(context);
                polyflowPostObj.ResetPubFile(context);
                polyflowPostObj.ResetGeneratedFiles(context);
            }

            if (polyflowRCObj != null)
            {
                polyflowRCObj.ResetRc(context);
            }

            if (externalDataOutput != null)
            {
                // This reset goes through a separate command and is waited on, so it finishes
                // before the output object is deleted below.
                ResetExternalDataOutput.InvokeAndWait(context, Container);
            }

            // All deletions share one write lock on the solution container, which the using block
            // releases even if a delete throws.
            using (context.ContainerWriteLock(polyflowSolContainer.ContainerReference))
            {
                if (polyflowResObj != null)
                {
                    polyflowSolContainer.DeleteDataObject(polyflowResObj);
                }
                if (polyflowPostObj != null)
                {
                    polyflowSolContainer.DeleteDataObject(polyflowPostObj);
                }
                if (polyflowRCObj != null)
                {
                    polyflowSolContainer.DeleteDataObject(polyflowRCObj);
                }
                if (solverTask != null)
                {
                    polyflowSolContainer.DeleteDataObject(solverTask);
                }
                if (polyflowTransferMesh != null)
                {
                    polyflowSolContainer.DeleteDataObject(polyflowTransferMesh);
                }
                if (externalDataOutput != null)
                {
                    polyflowSolContainer.DeleteDataObject(externalDataOutput);
                }
                if (externalDataSetup != null)
                {
                    polyflowSolContainer.DeleteDataObject(externalDataSetup);
                }
            }

            // This banner is printed only when every step above completed without an exception.
            System.Console.WriteLine(" *****  ENDING DELETE POLYFLOW SOLUTION  *****");
        }
    }
}
