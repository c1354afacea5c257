/*
 * Two journaled commands act on a Polyflow Setup container: AboutToResetSetup checks whether a
 * reset can go ahead, and ResetSetup carries it out. AboutToResetSetup fetches five data objects
 * and throws if any is missing; for four of them it also runs a busy-state check for a reset.
 * ResetSetup repeats none of these checks. It backs up files, resets the existing objects and
 * deletes generated files from the working directory. Then, under one write lock, it replaces the
 * mesh, setup, inputs and rc objects with new ones that keep the old solution and post links.
 */
using System;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Locale;
using Melmedex.ProjectSchematic.Queries;

namespace Melmedex.Polyflow
{
    /// <summary>
    /// Reset the Polyflow Setup container
    /// delete data file only ! does not change preferences for Polydata !!  does not delete mesh file !
    /// </summary>
    [Command("ResetSetup", Namespace = "Polyflow", Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "ResetSetup")]
    public class ResetSetup : ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// The order matters: objects are fetched and reset, files are cleaned, sources are queried
        /// and links are read, all before the old objects are deleted and recreated.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The cast uses as, so any other container type yields null here; the object is used
            // later for its reference and for the write lock.
            PFLContainer polyflowContainer = context.Project.GetContainerObject(Container, Addin.polyflowDatContainerKey) as PFLContainer;
            Console.WriteLine(" *****  STARTING RESET POLYFLOW SETUP  *****");

            // The wildcard file type is passed to BackupFiles, which runs before anything below is
            // reset or deleted.
            string fileType = "*";
            Addin.BackupFiles(context, Container, fileType);

            // These are the instances that get reset in place and are later deleted and replaced
            // inside the lock.
            PolyflowSetup polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(Container, context);
            PolyflowMesh polyflowMesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container, context);
            PolydataRc polydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(Container, context);
            PolyflowInputs polyflowInputs = (PolyflowInputs)Utilities.GetPolyflowInputsObject(Container, context);

            polyflowSetup.ResetSetup(context);
            polyflowMesh.ResetMesh(context);

            ///< remove templates.upd to reset the set of parameters used by templates
            string workingDirectory = polydataRcObject.GetWorkingDirectory(context);
            // With a null or empty working directory, every file deletion and the Inputs reset are
            // skipped, but ResetRc and the object replacement still run.
            if (!string.IsNullOrEmpty(workingDirectory))
            {
                string inputsDirectory = Path.Combine(workingDirectory, "Inputs");
                string templatesUpdFile = Path.Combine(workingDirectory, "templates.upd");
                if (File.Exists(templatesUpdFile))
                {
                    // Parameters are deleted only when templates.upd exists, and before the file
                    // is removed; if the file is absent, the parameters are left untouched.
                    DeleteAllParameters.InvokeAndWait(context, Container);
                    File.Delete(templatesUpdFile);
                }
                // Each of the following files is relative to the working directory and is deleted
                // only if present, so a missing file is no error.
                string polydata_rc = "polydata.p3rc";
                string p3_rc_file = Path.Combine(workingDirectory, polydata_rc);
                if (File.Exists(p3_rc_file))
                {
                    File.Delete(p3_rc_file);
                }
                string polydata_pub = "polydata.pub";
                string p3_pub_file = Path.Combine(workingDirectory, polydata_pub);
                if (File.Exists(p3_pub_file))
                {
                    File.Delete(p3_pub_file);
                }
                string polydata_lok = "polydata.lok";
                string log_file = Path.Combine(workingDirectory, polydata_lok);
                if (File.Exists(log_file))
                {
                    File.Delete(log_file);
                }
                string log_polydata = "polydata_in_batch.log";
                log_file = Path.Combine(workingDirectory, log_polydata);
                if (File.Exists(log_file))
                {
                    File.Delete(log_file);
                }
                string coherence_log = "coherence.log";
                log_file = Path.Combine(workingDirectory, coherence_log);
                if (File.Exists(log_file))
                {
                    File.Delete(log_file);
                }
                string templates_cons = "templates.cons";
                string cons_file = Path.Combine(workingDirectory, templates_cons);
                if (File.Exists(cons_file))
                {
                    File.Delete(cons_file);
                }
                string convert_cons = "convert.cons";
                cons_file = Path.Combine(workingDirectory, convert_cons);
                if (File.Exists(cons_file))
                {
                    File.Delete(cons_file);
                }
                string coherence_cons = "coherence.cons";
                cons_file = Path.Combine(workingDirectory, coherence_cons);
                if (File.Exists(cons_file))
                {
                    File.Delete(cons_file);
                }

                // The Inputs directory path was built at the start of this block but is reset only
                // after all the single files are gone.
                Utilities.ResetDirectory(inputsDirectory);
            }

            // ResetRc runs on the old rc object whether or not a working directory was found.
            polydataRcObject.ResetRc(context);

            // The source query is invoked and awaited before the solution and post links are read
            // from the old objects.
            GetSourcesForContainerQuery.InvokeAndWait(context, polyflowContainer.ContainerReference);

            // Both links are taken from objects that are about to be deleted, so the new setup and
            // inputs can point at the same solution and post.
            PolyflowSolution polyflowSolution = polyflowSetup.GetSolutionObject(context);
            PolyflowPost polyflowPost = polyflowInputs.GetPostObject(context);

            // All four delete-and-recreate pairs share one write lock on the container.
            using (context.ContainerWriteLock(polyflowContainer.ContainerReference))
            {
                polyflowContainer.DeleteDataObject(polyflowMesh);
                polyflowMesh = new PolyflowMesh(polyflowContainer);
                // Of the four new objects, only the mesh reconnects its properties-modified event
                // here.
                polyflowMesh.ConnectPropertiesModifiedEvent();

                polyflowContainer.DeleteDataObject(polyflowSetup);
                polyflowSetup = new PolyflowSetup(polyflowContainer);
                polyflowSetup.SetSolutionReference(context, polyflowSolution.GetDataReference());

                polyflowContainer.DeleteDataObject(polyflowInputs);
                polyflowInputs = new PolyflowInputs(polyflowContainer);
                // The post may be absent; in that case the new inputs object is given an explicit
                // null post reference.
                if (polyflowPost != null)
                {
                    polyflowInputs.SetPostReference(context, polyflowPost.GetDataReference());
                }
                else
                {
                    polyflowInputs.SetPostReference(context, null);
                }

                polyflowContainer.DeleteDataObject(polydataRcObject);
                polydataRcObject = new PolydataRc(polyflowContainer);
            }

            // InitFile is called on the new rc object after the write lock has been released.
            polydataRcObject.InitFile(context);

            Console.WriteLine(" *****  ENDING RESET POLYFLOW SETUP  *****");
        }
    }

    /// <summary>
    /// About to Reset the Polyflow Setup container : check if no application is running.
    /// if yes, no reset is possible
    /// </summary>
    [Command("AboutToResetSetup", Namespace = "Polyflow", Exposure = ExposureLevel.Advanced)]
    [DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSetup", "AboutToResetSetup")]
    public class AboutToResetSetup : ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Setup container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;

        /// <summary>
        /// Checks run in the order mesh, setup, rc, Polyfuse, Polymat, and the first missing object
        /// throws an ApplicationException, so the later ones are never checked. The mesh gets only
        /// the null check, with no busy-state check.
        /// </summary>
        public void Execute(IFullContext context)
        {
            // The result is discarded; only the call itself is made.
            context.Project.GetContainerObject(Container, Addin.polyflowDatContainerKey);

            PolyflowMesh polyflowMesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container, context);
            PolyflowSetup polyflowSetup = (PolyflowSetup)Utilities.GetPolyflowDatObject(Container, context);
            PolydataRc polydataRcObject = (PolydataRc)Utilities.GetPolydataRcObject(Container, context);
            PolymatSetup polymatSetup = (PolymatSetup)Utilities.GetPolymatSetupObject(Container, context);
            PolyfuseSetup polyfuseSetup = (PolyfuseSetup)Utilities.GetPolyfuseSetupObject(Container, context);
            if (polyflowMesh == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyflowMesh object not found"));
            }
            if (polyflowSetup == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyflowSetup object not found"));
            }
            else
            {
                // Each busy-state check is passed the Reset operation, and per the class summary a
                // running application blocks the reset.
                polyflowSetup.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
            if (polydataRcObject == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolydataPreference object not found"));
            }
            else
            {
                polydataRcObject.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
            if (polyfuseSetup == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolyfuseSetup object not found"));
            }
            else
            {
                polyfuseSetup.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
            if (polymatSetup == null)
            {
                throw new ApplicationException(Message.Format("Unable to reset: PolymatSetup object not found"));
            }
            else
            {
                polymatSetup.CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums.Reset);
            }
        }

    }
}
