/*
 * Runs the external polyfuse program against the working directory of the container's PolydataRc
 * object, either interactively or in batch. Both start methods first require the PolydataRc
 * object, an existing working directory and its Inputs subfolder, then delete any leftover
 * import_from_polyfuse.txt before launching. The interactive path also backs up the container's
 * .msh and .fus files and the transfer file, then returns while a background thread waits on the
 * process. The batch path blocks until polyfuse exits and, if fused.msh was produced, assigns it
 * to the container's mesh object. isRunning and both start methods share one communicator, so
 * running state reflects the most recent launch.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;
using System.IO;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Threading.Base;

namespace Melmedex.Polyflow
{
    [DataEntity(PolyfuseSetup.Type, Exposure = ExposureLevel.Unsupported)]
	internal class PolyfuseSetup : RunablePFLDataObject
    { 
        public const string Type = "PolyfuseSetup";

        /// <summary>
        /// Created in both constructors, so it is never null once an instance exists.
        /// </summary>
        private PolyflowCommunicator _communicator;

        // Creation Constructor
        public PolyfuseSetup(DataObjectContainer container) : base(container)
        {
            _communicator = new PolyflowCommunicator(container,true);
        }
        public PolyfuseSetup(string name, DataObjectContainer container) : base(container)
        {
            _communicator = new PolyflowCommunicator(container,true);
        }

        /// <summary>
        /// Delegates to the shared communicator, so it answers for whichever start method launched
        /// the process last.
        /// </summary>
        public override bool isRunning()
        {
            return _communicator.isRunning();
        }
        /// <summary>
        /// Passes "Polyfuse" as the program label for the busy-state check.
        /// </summary>
        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
            CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Polyfuse");
        }

        /// <summary>
        /// Any missing prerequisite makes this return silently without launching or backing
        /// anything up.
        /// </summary>
        public void StartPolyfuse(IFullContext context)
        {
            PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
            if (polydataRc == null) return;

            string workingDir = polydataRc.GetWorkingDirectory(context);
            if (!Directory.Exists(workingDir)) return;

            string inputsDir = Path.Combine(workingDir, "Inputs");
            if (!Directory.Exists(inputsDir)) return;

            string meshExt = ".msh";
            // Backups by extension run before launch, so they capture the files as they were
            // before polyfuse can change them.
            Addin.BackupFiles(context, Container.ContainerReference, meshExt);
            string fusSuff = ".fus";
            Addin.BackupFiles(context, Container.ContainerReference, fusSuff);
            
            // The transfer file is backed up and then removed, so a file of this name that exists
            // after the run was written by this run.
            string transferFile = Path.Combine(inputsDir, "import_from_polyfuse.txt");
            if (File.Exists(transferFile))
            {
                Addin.BackupFile(context, transferFile);
                File.Delete(transferFile);
            }                     

            // Start Polyfuse
            List<string> args = new List<string>();
            args.Add("-MGR");
            _communicator.Start("polyfuse", workingDir, args, context);

            // Join runs on a separate thread, so this method returns while polyfuse is still
            // running.
            WorkbenchThreadBase t1 = new ThreadWrapper(new ParameterizedThreadStart(_communicator.Join));
            t1.Start();
        }
        /// <summary>
        /// Returns false without launching if the .fus file, PolydataRc object, mesh object,
        /// working directory or Inputs folder is missing, and also when polyfuse exits without
        /// writing fused.msh; exceptions from the launch propagate to the caller.
        /// </summary>
        public bool StartPolyfuseInBatch(IFullContext context, string FusFile, bool mergeMode)
        {
            if (!File.Exists(FusFile))
                return false;

            PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
            if (polydataRc == null)
                return false;

            PolyflowMesh polyflowMshObject = (PolyflowMesh)Utilities.GetPolyflowMshObject(Container.ContainerReference, context);
            if (polyflowMshObject == null)
                return false;

            string workingDir = polydataRc.GetWorkingDirectory(context);
            if (!Directory.Exists(workingDir)) 
                return false;

            string inputsDir = Path.Combine(workingDir, "Inputs");
            if (!Directory.Exists(inputsDir)) 
                return false;

            // Unlike the interactive path, the old transfer file is deleted without a backup.
            string transferFile = Path.Combine(inputsDir, "import_from_polyfuse.txt");
            if (File.Exists(transferFile))
                File.Delete(transferFile);

            // Start Polyfuse
            List<string> args = new List<string>();
            args.Add("-MGR");

            // FusFile is passed to polyfuse relative to the working directory, which is the
            // directory the process is started in.
            string relPath = Utilities.Absolute2RelativePath(workingDir, FusFile);
            args.Add("-f");
            args.Add(relPath);

            // With mergeMode true and a relative path of Inputs\a.fus, the arguments become -MGR
            // -f Inputs\a.fus -batch fused.msh -merge, and the output is expected at
            // workingDir\fused.msh.
            string mshFile = "fused.msh";
            string fusMshPath = Path.Combine(workingDir, mshFile);

            args.Add("-batch");
            args.Add(mshFile);
            if (mergeMode)
                args.Add("-merge");

            bool Flag = true;
            try
            {
                _communicator.Start("polyfuse", workingDir, args, context);
                // Blocking here ensures the existence check below sees the file in its final state
                // after polyfuse has exited.
                _communicator.WaitForExit();
                if (File.Exists(fusMshPath))
                {
                    // The previous file name is read before SetFile replaces it; the hash is
                    // refreshed only when the mesh object had no file before.
                    string oldMshFile = polyflowMshObject.getMshFileName(context);
                    polyflowMshObject.SetFile(fusMshPath, context);
                    if(string.IsNullOrEmpty(oldMshFile))
                        polyflowMshObject.UpdateHashCode(context);
                }
                else
                    Flag = false;
            }
            catch (Exception)
            {
                throw;
            }

            return Flag;
        }
    }
}
