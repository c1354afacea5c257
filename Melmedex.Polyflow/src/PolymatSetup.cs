/*
 * Runs the external polymat program interactively in the working directory of the container's
 * PolydataRc object. Before launching, it requires that object, an existing working directory and
 * a usable material folder. It also backs up the container's .mat and .crv files. The call returns
 * at once while a background thread waits on the process, and isRunning reports state from the
 * same communicator.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Melmedex.Addins.Infrastructure.Threading;
using Melmedex.Addins.Infrastructure.Threading.Base;


namespace Melmedex.Polyflow
{
    [DataEntity(PolymatSetup.Type, Exposure = ExposureLevel.Unsupported)]
	internal class PolymatSetup : RunablePFLDataObject
    {
        public const string Type = "PolymatSetup";

        /// <summary>
        /// Unlike the polyfuse setup, this communicator is built without the extra boolean
        /// argument.
        /// </summary>
        private PolyflowCommunicator _communicator;
        
        // Creation Constructor
        public PolymatSetup(DataObjectContainer container) : base(container) 
        {
            _communicator = new PolyflowCommunicator(container);
        }
        public PolymatSetup(string name, DataObjectContainer container) : base(container) 
        {
            _communicator = new PolyflowCommunicator(container);
        }

        public void StartPolymat(IFullContext context)
        {
            PolydataRc polydataRc = (PolydataRc)Utilities.GetPolydataRcObject(Container.ContainerReference, context);
            if (polydataRc == null) return;

            string workingDir = polydataRc.GetWorkingDirectory(context);
            if (!Directory.Exists(workingDir)) return;
            
            // An existing directory named by POLYFLOW_MATDIR is used as is; an unset variable, or
            // one naming a missing directory, falls back to workingDir\Inputs, which must exist.
            string matDir = Environment.GetEnvironmentVariable("POLYFLOW_MATDIR");
            if (!String.IsNullOrEmpty(matDir) && !Directory.Exists(matDir))
                matDir = null;
            
            if (matDir == null)
            {
                matDir = Path.Combine(workingDir, "Inputs");
                if (!Directory.Exists(matDir)) return;
            }

            string matName = ".mat";
            // Backups are taken before launch, so they hold the material and curve files as they
            // were before polymat runs.
            Addin.BackupFiles(context, Container.ContainerReference, matName);
            string crvName = ".crv";
            Addin.BackupFiles(context, Container.ContainerReference, crvName);

            // Start Polymat
            List<string> args = new List<string>();
            args.Add("-MGR");
            // Only -MGR is passed; the working directory is the process's start directory.
            _communicator.Start("polymat", workingDir, args, context);

            // Join runs on its own thread so StartPolymat does not block on polymat exiting.
            WorkbenchThreadBase t1 = new ThreadWrapper(new ParameterizedThreadStart(_communicator.Join));
            t1.Start();
        }
        
        public override bool isRunning()
        {
            return _communicator.isRunning();
        }
        /// <summary>
        /// Passes "Polymat" as the program label for the busy-state check.
        /// </summary>
        public override void CheckIfInApplicationBusyState(PFLApplicationBusyOperationEnums operationName)
        {
            CheckIfRunableDataObjectIsInApplicationBusyState(operationName, "Polymat");
        }
    }
}
