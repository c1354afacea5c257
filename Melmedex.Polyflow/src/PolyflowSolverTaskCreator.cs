/*
 * Tells the shared solving framework how to run Polyflow: which task object serves background,
 * foreground and RSM runs, which start tag carries the run settings, and which information
 * providers apply. The constructor stores the solution, working directory, arguments, thread
 * count, and data and listing file names. CreateStartTag hands all of these except the solution to
 * PolySolverTaskStartTag, and the thread count also goes to the component information provider.
 * Runs use no sandbox and no persisted task data, and capture of standard output and error is
 * turned off.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sandboxing;
using Melmedex.Addins.Infrastructure.Solving.SolverTaskObjects;
using Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders;
using Melmedex.JobManager.Data;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;

namespace Melmedex.Polyflow
{
    internal class PolyflowSolverTaskCreator : SolverTaskCreator
    {
        private readonly PolyflowSolution polyflowSolution;
        private readonly string workingDirectory;
        private readonly IEnumerable<string> args;
        private readonly int numThreads;
        private readonly string datFileName;
        private readonly string lstFileName;

        public PolyflowSolverTaskCreator(PolyflowSolution polyflowSolution, string workingDirectory, IEnumerable<string> args, int numThreads, string datFileName, string lstFileName)
        {
            this.polyflowSolution = polyflowSolution;
            this.workingDirectory = workingDirectory;
            // The argument sequence is kept by reference here; it is copied only when the start
            // tag is built. Changes the caller makes to it before that point are therefore picked
            // up.
            this.args = args;
            this.numThreads = numThreads;
            this.datFileName = datFileName;
            this.lstFileName = lstFileName;
        }

        /// <summary>
        /// There is no sandbox by default. CreateSandboxInformation just wraps whichever mode it is
        /// given.
        /// </summary>
        protected override SandboxMode DefaultSandboxMode
        {
            get { return SandboxMode.None; }
        }

        /// <summary>
        /// Persisted task data is declared not needed, and CreatePersistedTaskData throws
        /// NotSupportedException if it is called.
        /// </summary>
        protected override bool RequiresPersistedTaskData
        {
            get { return false; }
        }

        /// <summary>
        /// The tag comes from PFLApplicationsConstants.polyflow, so it reads "Polyflow".
        /// </summary>
        public override string SolverTag
        {
            get { return PFLApplicationsConstants.polyflow; }
        }

        /// <summary>
        /// Both plugin lists hold the single lowercase name polyflow, and each get calls
        /// ListOperations.Create again.
        /// </summary>
        public override IEnumerable<string> SecPluginNames
        {
            get { return ListOperations.Create("polyflow"); }
        }

        public override IEnumerable<string> SecBootstrapPluginNames
        {
            get { return ListOperations.Create("polyflow"); }
        }

        public override bool BootstrapApplication
        {
            get { return true; }
        }

        public override bool BootstrapArguments
        {
            get { return false; }
        }

        /// <summary>
        /// These two false values are also the ones CreateComponentInformationProvider passes on.
        /// </summary>
        public override bool EnableCaptureStdout
        {
            get { return false; }
        }

        public override bool EnableCaptureStderr
        {
            get { return false; }
        }
     
        protected override PersistedTaskData CreatePersistedTaskData(SolverTask solverTask)
        {
            throw new NotSupportedException();
        }

       protected override SolverTaskSandboxInformation CreateSandboxInformation(SandboxMode sandboxMode)
        {
            return new SolverTaskSandboxInformation(sandboxMode);
        }

        protected override SolverTask CreateSolverTaskForBackground()
        {
            // Each task kind receives polyflowSolution twice, in both roles its constructor asks
            // for, plus a name and a true flag. Only the class and the name differ between the
            // three methods.
            return new SolverBackgroundTask("SolverBackgroundTask", polyflowSolution, polyflowSolution, true);
        }
        protected override SolverTask CreateSolverTaskForForeground()
        {
            return new SolverMultimodeForegroundTask("SolverForegroundTask", polyflowSolution, polyflowSolution, true);
        }

        protected override SolverTask CreateSolverTaskForRsm()
        {
            return new SolverRsmTask("SolverRsmTask", polyflowSolution, polyflowSolution, true);
        }
        /// <summary>
        /// persistedTaskData is not used; the tag is built only from the constructor values and
        /// updateOptions.
        /// </summary>
        protected override SolverTaskStartTag CreateStartTag(PersistedTaskData persistedTaskData, UpdateOptions updateOptions)
        {
            return new PolySolverTaskStartTag(workingDirectory, args, numThreads, updateOptions, datFileName, lstFileName);
        }

        protected override IUadpInformationProvider CreateUadpInformationProvider(UpdateOptions updateOptions)
        {
            // Only the update options are needed to build this provider.
            return new MasterNodeOnlyUadpInformationProvider(updateOptions);
        }

        protected override IComponentInformationProvider CreateComponentInformationProvider(ComponentSolveSettingsEntity componentSolveSettings, UpdateOptions updateOptions)
        {
            // numThreads is the process count given to the provider, along with the license stats
            // id from updateOptions and the two capture flags above.
            return new CustomNumberOfProcessesComponentInformationProvider(componentSolveSettings, EnableSecCommunication, numThreads, updateOptions.LicenseStatsId, EnableCaptureStdout, EnableCaptureStderr);
        }
   }
}
