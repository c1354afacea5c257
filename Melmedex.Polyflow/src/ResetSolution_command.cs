/*
 * Resets a solution container in a fixed order. Files are backed up first; then the listing file,
 * preferences, post files and external data output are reset, a fixed set of working-directory
 * files is deleted and the Outputs folder is cleared. For an upstream solution cell, restart mode
 * is then forced to a single result file, and the linked setup's hash codes are brought in line
 * with a hash of the new result file name, with a warning event published whenever the setup is
 * changed. Finally, the solve settings, expert properties and component settings data objects are
 * deleted and recreated. Every change to a container's data runs under that container's write
 * lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.JobManager.Data;
using Melmedex.Addins.Infrastructure.ExternalDataDataTransfer;

using Melmedex.Core.ProgressMonitoring;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Polyflow.Data;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Addins.Infrastructure.Solving.Data;


namespace Melmedex.Polyflow
{
    /// <summary>
    /// Reset the Polyflow Solution container
    /// delete listing file only !  does not change preferences for Polyflow !!
    /// </summary>
    [Command("ResetSolution", Namespace = "Polyflow", Exposure = Melmedex.Core.DataSpecs.ExposureLevel.Internal)]
    [Melmedex.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("Melmedex.Polyflow.Addin:PolyflowSolution", "ResetSolution")]
    public partial class ResetSolution : Melmedex.Core.Commands.ICommand
    {
        /// <summary>
        /// Command argument giving the Polyflow Solution container
        /// </summary>
        [Parameter]
        public DataContainerReference Container;
        #region ICommand Members

        /// <summary>
        /// The backup comes before every reset and delete, so the files removed below are still
        /// present when it runs.
        /// </summary>
        public void Execute(IFullContext context)
        {
            PFLContainer solContainer = context.Project.GetContainerObject(Container, Addin.polyflowResContainerKey) as PFLContainer;
            Console.WriteLine(" *****  STARTING RESET POLYFLOW SOLUTION  *****");

            // This value is passed as the file argument to BackupFiles.
            string RestartListingFile = "*";

            Polyflow.Addin.BackupFiles(context, Container, RestartListingFile); // backup removed files

            PolyflowSolution pflsol = Utilities.GetPolyflowResObject(Container, context) as PolyflowSolution;
            PolyflowPost pflpst = Utilities.GetPolyflowPostObject(Container, context) as PolyflowPost;
            PolyflowRc pflrc = Utilities.GetPolyflowRcObject(Container, context) as PolyflowRc;
            ExternalDataOutput eo = Polyflow.Utilities.GetExternalDataOutputObject(Container, context) as ExternalDataOutput;

            // The object-level resets, including the awaited ResetExternalDataOutput, all finish
            // before any file in the working directory is removed.
            pflsol.ResetListingFile(context);

            pflrc.DefaultRc(context);
            pflpst.ResetCFXFile(context);
            pflpst.ResetPubFile(context);
            pflpst.ResetGeneratedFiles(context);
            ResetExternalDataOutput.InvokeAndWait(context, Container);

            // The working directory is read only after DefaultRc has reset the preference object,
            // so it reflects the post-reset state.
            string workdir = pflrc.GetWorkingDirectory(context);
            string outputDir = Path.Combine(workdir, "Outputs");

            // Each fixed-name file is deleted only when it exists, so a repeated reset, or a
            // directory that never held these files, passes without error. File.Delete can still
            // throw if a file is in use.
            string listingFileTmp = Path.Combine(workdir, "polyflow.lst_tmp");
            if (File.Exists(listingFileTmp))
            {
                File.Delete(listingFileTmp);
            }

            string jobIdFilePath = Path.Combine(workdir, "polyflow.lok");
            if (File.Exists(jobIdFilePath))
            {
                File.Delete(jobIdFilePath);
            }

            string runBatFilePath = Path.Combine(workdir, "polyflow.bat");
            if (File.Exists(runBatFilePath))
            {
                File.Delete(runBatFilePath);
            }

            string statFile = Path.Combine(workdir, "polystat.sav");
            if (File.Exists(statFile))
            {
                File.Delete(statFile);
            }

            string localPolyflowRc = "polyflow.p3rc";
            string polyflowRCFilePath = Path.Combine(workdir, localPolyflowRc);
            if (File.Exists(polyflowRCFilePath))
            {
                File.Delete(polyflowRCFilePath);
            }

            string pubFileDefaultPath = Path.Combine(workdir, "last_result.pub");
            if (File.Exists(pubFileDefaultPath))
            {
                File.Delete(pubFileDefaultPath);
            }

            // The Outputs folder is handed to ResetDirectory only when it exists.
            if (Directory.Exists(outputDir))
            {
                Utilities.ResetDirectory(outputDir);
            }
  
            // The mode is captured before the upstream block overwrites it. The branch below
            // therefore decides by the mode in effect before this reset.
            PolyflowSolution.SolverRestartModeEnum solverRestartMode = pflsol.SolverRestartMode;

            // compatibility between setup and solution

            #region Upstream

            if(pflsol.isUpstreamSolutionCell(context))
            {
                // These lists are filled by GetUpstreamResultList, and only the entry at
                // singleResultIndex of the internal names is used.
                List<string> ODVFFileList;
                List<string> ODVFNameList;
                List<string> InternalResultNameList;

                pflsol.GetUpstreamResultList(context, out ODVFFileList, out ODVFNameList, out InternalResultNameList);
                // The key is a plain concatenation with no separator: for an internal name "X", it
                // is "Last resultX".
                string OldResultFileKey = "Last result" + InternalResultNameList[PolyflowSolution.singleResultIndex];

                // The key is stored under the container's write lock before the result file name
                // is read. It is written again in the final block.
                using (context.ContainerWriteLock(Container))
                {
                    pflsol.OldResultFileKey = OldResultFileKey;
                }
                string ResultName = pflsol.getResultFileName(context);
                // The hash is computed from the result file name string, and the setup and the
                // solution are then both compared with or set to it.
                string hashCode = Utilities.getSHA1Hash(ResultName);
                // When the previous mode was anything other than single result file, the user is
                // warned that the option was reset. The setup's restart and CSV hashes are then
                // cleared and its result hash is set to the new one, under the setup container's
                // own lock, and the setup is signalled as modified.
                if (solverRestartMode != PolyflowSolution.SolverRestartModeEnum.SingleResultFile)
                {
                    Melmedex.Core.Events.IEvent ev = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "Reset Polyflow Solution",
                        "Reset",
                        Melmedex.Core.Locale.Message.Format(
                        "The results import option (of the Polyflow Solution cell) has been " +
                        "reset to '{0}'. The corresponding setup must be modified.",
                        "Restart with a single Polyflow results file"));
                    context.EventManager.PublishAndWait(ev);
                    PolyflowSetup dat = (PolyflowSetup)Utilities.findPolyflowSetup(Container, context);
                    var dc = dat.Container.ContainerReference;
                    using (context.ContainerWriteLock(dc))
                    {
                        dat.CurRestartHashCode = null;
                        dat.CurResultHashCode = hashCode;
                        dat.CurCsvHashCode = null;
                        context.Project.SignalModified(dc);
                    }
                }
                else
                {
                    // check for potential sync. issue  :
                    PolyflowSetup dat = (PolyflowSetup)Utilities.findPolyflowSetup(Container, context);
                    Console.WriteLine(" datf.CurResultHashCode = "+ dat.CurResultHashCode );
                    Console.WriteLine(" datf.OldResultHashCode = " + dat.OldResultHashCode);
                    Console.WriteLine(" HashCode of last result file = "+ hashCode);

                    // In single-result mode, the setup is touched only when its current result
                    // hash differs from the new one. When they match, the setup already refers to
                    // this file and no warning is published.
                    if (dat.CurResultHashCode != hashCode) 
                    {
                    Melmedex.Core.Events.IEvent ev = new Melmedex.Core.Events.StandardMessageEvent(Melmedex.Core.Messaging.MessageType.Warning, "Reset Polyflow Solution",
                        "Reset",
                        Melmedex.Core.Locale.Message.Format(
                        "The results import option (of the Polyflow Solution cell) is still " +
                        "set to '{0}', but the results file is now {1}. The corresponding setup must be modified.",
                        "Restart with a single Polyflow results file",ResultName));
                    context.EventManager.PublishAndWait(ev);
                    var dc = dat.Container.ContainerReference;
                    using (context.ContainerWriteLock(dc))
                    {
                        dat.CurRestartHashCode = null;
                        dat.CurResultHashCode = hashCode;
                        dat.CurCsvHashCode = null;
                        context.Project.SignalModified(dc);
                    }
                    }

                }
                // Both branches end here. The mode is forced to single result file, the result key
                // and hash are recorded, and the restart and CSV keys are cleared, so the solution
                // and the setup hold the same result hash.
                using (context.ContainerWriteLock(Container))
                {
                    pflsol.SolverRestartMode = PolyflowSolution.SolverRestartModeEnum.SingleResultFile;
                    pflsol.OldResultFileKey = OldResultFileKey;
                    pflsol.OldResultHashCode = hashCode;
                    pflsol.OldRestartFileKey = null;
                    pflsol.OldCsvFileKey = null;
                }
            }
            #endregion

            // Delete the ComponentSolveSettings and ExpertSettings DataObjects and recreate them
            ComponentSolveSettingsEntity compoSolvSetEntity = (ComponentSolveSettingsEntity)Melmedex.Polyflow.Utilities.GetComponentSolveSettingsEntity(solContainer.ContainerReference, context);
            // All deletions and recreations happen under one write lock on the solution container.
            // The old ComponentSolveSettings object is deleted only when one was found, and the
            // new one is created under the fixed name "HiddenPollingComponentSolveSettings".
            using (context.ContainerWriteLock(solContainer.ContainerReference))
            {
                if (compoSolvSetEntity != null)
                {
                    solContainer.DeleteDataObject(compoSolvSetEntity);
                }
                // Create the ComponentSolveSettings DataObject
                PolyFlowComponentSolveSettingsEntityFactory polyFlowComponentSolveSettingsEntityFactory = new PolyFlowComponentSolveSettingsEntityFactory();
                compoSolvSetEntity = polyFlowComponentSolveSettingsEntityFactory.Create("HiddenPollingComponentSolveSettings", solContainer);

                // Delete and recreate the ExpertProperties and ComponentSettingsForRsmDpUpdate DataObjects
                solContainer.DeleteDataObject(BaseGetExpertPropertiesQuery.GetExpertPropertiesFromContainer(solContainer));
                solContainer.DeleteDataObject(BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateFromContainer(solContainer));
                ExpertProperties.NewExpertProperties(solContainer);
                ComponentSettingsForRsmDpUpdateHelpers.CreateNewInstance(solContainer);
            }

            Console.WriteLine(" *****  ENDING RESET POLYFLOW SOLUTION  *****");

        }
        #endregion
    }
}
