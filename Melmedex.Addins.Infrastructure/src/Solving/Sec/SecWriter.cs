using Melmedex.Addins.Infrastructure.Exceptions;
using Melmedex.Addins.Infrastructure.Providers.Objects;
using Melmedex.Addins.Infrastructure.Providers.Objects.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Data;
using Melmedex.Addins.Infrastructure.Solving.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Queries;
using Melmedex.Addins.Infrastructure.Solving.Progress;
using Melmedex.Addins.Infrastructure.Solving.Progress.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Sec;
using Melmedex.Addins.Infrastructure.Solving.Sec.InputPopulators;
using Melmedex.Addins.Infrastructure.Solving.Sec.Interfaces;
using Melmedex.Addins.Infrastructure.Solving.Updating;
using Melmedex.Addins.Infrastructure.Solving.Updating.InformationProviders;
using Melmedex.Addins.Infrastructure.Solving.Utilities;
using Melmedex.Core;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.ProjectSchematic;
using Melmedex.ProjectSchematic.Data;
using Melmedex.ProjectSchematic.Update;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Melmedex.Addins.Infrastructure.Solving.Sec
{
    public class SolverTaskSecInformation
    {
        readonly bool enableCommunication;
        readonly SecProviderContainer secProviderContainer;
        readonly IProvideSecInteractionSettings secInteractionSettings;
        readonly IProvideGeneralSecInformation generalSecInformation;
        readonly IDirectProgressConnectionCallback directProgressConnectionCallback;

        public SolverTaskSecInformation(IProvideGeneralSecInformation generalSecInformation, IProvideSecInteractionSettings secInteractionSettings, bool enableCommunication)
            : this(generalSecInformation, secInteractionSettings, enableCommunication, null, null)
        {
        }

        public SolverTaskSecInformation(IProvideGeneralSecInformation generalSecInformation, IProvideSecInteractionSettings secInteractionSettings,
            bool enableCommunication, SecProviderContainer secProviderContainer, IDirectProgressConnectionCallback directProgressConnectionCallback)
        {
            this.generalSecInformation = generalSecInformation;
            this.enableCommunication = enableCommunication;
            this.secProviderContainer = secProviderContainer;
            this.secInteractionSettings = secInteractionSettings;
            // A null callback is replaced by a no-op implementation, so
            // DirectProgressConnectionCallback never returns null and callers need no null check.
            if (directProgressConnectionCallback == null)
                this.directProgressConnectionCallback = new NoOpDirectProgressConnectionCallback();
            else
            {
                this.directProgressConnectionCallback = directProgressConnectionCallback;
            }
        }

        internal IProvideGeneralSecInformation GeneralSecInformation
        {
            get { return generalSecInformation; }
        }

        internal IProvideSecInteractionSettings SecInteractionSettings
        {
            get { return secInteractionSettings; }
        }

        internal bool EnableCommunication
        {
            get { return enableCommunication; }
        }

        /// <summary>
        /// The shorter constructor passes a null container, so reading this property then throws
        /// NullReferenceException. Only use it when the full constructor supplied a container.
        /// </summary>
        internal IUadpInformationProvider UadpInformation
        {
            get { return secProviderContainer.UadpInformation; }
        }

        /// <summary>
        /// This has the same precondition as UadpInformation and throws NullReferenceException when
        /// no container was supplied.
        /// </summary>
        internal IComponentInformationProvider ComponentInformation
        {
            get { return secProviderContainer.ComponentInformation; }
        }

        internal IDirectProgressConnectionCallback DirectProgressConnectionCallback 
        {
            get { return directProgressConnectionCallback; }
        }
    }

    public abstract class StandaloneSecBootstrapper : IProvideGeneralSecInformation, IProvideSecInteractionSettings
    {
        readonly string workingDirectory;
        readonly bool includeExpertProperties;
        readonly bool skipWritingOfParallelSettingsDuringComponentRsm;
        readonly DataObjectContainer container;
        readonly AddinSecInputWriter writer;

        /// <summary>
        /// This is a reduced provider for standalone runs. It carries only the RSM flag, the
        /// communication flag, output-capture flags and the license stats id. NumberOfProcesses and
        /// ExecutionMode throw, so any consumer that reads parallel settings from it fails at that
        /// point.
        /// </summary>
        private class LimitedComponentParallelInformationProvider : IComponentInformationProvider, IParallelInformationProvider, ILicenseInformationProvider
        {
            readonly string licenseStatId;
            readonly bool enableCaptureStdout;
            readonly bool enableCaptureStderr;

            public LimitedComponentParallelInformationProvider(bool isComponentRsm, bool enableCommunication, string licenseStatId, bool enableCaptureStdout, bool enableCaptureStderr)
            {
                this.IsRsmUpdate = isComponentRsm;
                this.EnableCommunication = enableCommunication;
                this.licenseStatId = licenseStatId;
                this.enableCaptureStdout = enableCaptureStdout;
                this.enableCaptureStderr = enableCaptureStderr;
            }

            public bool IsRsmUpdate
            {
                get;
                private set;
            }

            /// <summary>
            /// This always throws NotSupportedException. Parallel settings are not available from
            /// this provider.
            /// </summary>
            public int NumberOfProcesses
            {
                get { throw new NotSupportedException(); }
            }

            /// <summary>
            /// This always throws NotSupportedException, like NumberOfProcesses.
            /// </summary>
            public string ExecutionMode
            {
                get { throw new NotSupportedException(); }
            }

            public bool EnableCommunication
            {
                get;
                private set;
            }

            public bool EnableCaptureStdout
            {
                get { return enableCaptureStdout; }
            }

            public bool EnableCaptureStderr
            {
                get { return enableCaptureStderr; }
            }

            public string LicenseStatsId
            {
                get { return licenseStatId; }
            }
        }
        /// <summary>
        /// The container object is cast directly. A non-DataObjectContainer result throws
        /// InvalidCastException here. A null result reaches the other constructor and throws
        /// ArgumentNullException there.
        /// </summary>
        protected StandaloneSecBootstrapper(DataContainerReference containerReference, ContainerKey containerKey, string workingDirectory, bool includeExpertProperties, bool skipWritingOfParallelSettingsDuringComponentRsm)
            : this((DataObjectContainer)Core.Commands.CurrentContext.AsQueryContext.Project.GetContainerObject(containerReference, containerKey), workingDirectory, includeExpertProperties, skipWritingOfParallelSettingsDuringComponentRsm)
        {
        }

        protected StandaloneSecBootstrapper(DataObjectContainer container, string workingDirectory, bool includeExpertProperties, bool skipWritingOfParallelSettingsDuringComponentRsm)
        {
            if (container == null)
                throw new ArgumentNullException("container");
            // An empty string is rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(workingDirectory))
                throw new ArgumentNullException("workingDirectory");

            this.workingDirectory = workingDirectory;
            this.includeExpertProperties = includeExpertProperties;
            this.skipWritingOfParallelSettingsDuringComponentRsm = skipWritingOfParallelSettingsDuringComponentRsm;
            this.container = container;
            // The writer is bound to the working directory once, so every later write for this
            // bootstrapper goes to that folder.
            writer = new AddinSecInputWriter(this.workingDirectory);
        }

        /// <summary>
        /// Full sec command line to launch the executable locally.
        /// </summary>
        public static string FullSecCommandLineForLocalUse
        {
            get { return SecUtilities.FullPythonCommandLineForLocalUse; }
        }

        public AddinSecInputWriter SecInputWriter
        {
            get { return writer; }
        }

        /// <summary>
        /// Override if you want to control capture of StdOut. Returning false means that the solver will not capture StdOut and expose it through SecActions2
        /// </summary>
        public virtual bool EnableCaptureStdout { get { return true; } }

        /// <summary>
        /// Override if you want to control capture of StdErr. Returning false means that the solver will not capture StdErr and expose it through SecActions2
        /// </summary>
        public virtual bool EnableCaptureStderr { get { return true; } }

        /// <summary>
        /// Cleans up the files left from a previous update (e.g. output.xml)
        /// </summary>
        public static void CleanUpFilesLeftFromPreviousUpdate(string directory)
        {
            SecUtilities.CleanUpFilesLeftFromPreviousUpdate(directory);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptions">The update options. If known up-front the UpdateType of this update options object should not be IndividualDesignPoint - in that case call BootstrapSec(updateOptions, true).</param>
        public void BootstrapSec(UpdateOptions updateOptions)
        {
            // Defaults to a non-RSM component update, so the rsm and ekm plugins are not added.
            BootstrapSec(updateOptions, false);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptions">The update options.</param>
        /// <param name="isComponentRsmUpdate">If this flag is true, the rsm and ekm plugins are added.</param>
        public void BootstrapSec(UpdateOptions updateOptions, bool isComponentRsmUpdate)
        {
            BootstrapSec(new UpdateOptionsProvider(updateOptions), isComponentRsmUpdate);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptionsProvider">The update options provider.</param>
        public void BootstrapSec(IUpdateOptionsProvider updateOptionsProvider)
        {
            BootstrapSec(updateOptionsProvider, false);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptionsProvider">The update options provider.</param>
        /// <param name="isComponentRsmUpdate">If this flag is true, the rsm and ekm plugins are added.</param>
        public void BootstrapSec(IUpdateOptionsProvider updateOptionsProvider, bool isComponentRsmUpdate)
        {
            // Communication is always passed as false here, so the communication check further
            // down never fires on this path.
            var componentInformationProvider = new LimitedComponentParallelInformationProvider(isComponentRsmUpdate, false, updateOptionsProvider.LicenseStatsId, this.EnableCaptureStdout, this.EnableCaptureStderr);
            BootstrapSecUsingCustomComponentInformationProvider(updateOptionsProvider, componentInformationProvider);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptions">The update options.</param>
        /// <param name="componentInformationProvider">The component information provider.</param>
        public void BootstrapSecUsingCustomComponentInformationProvider(UpdateOptions updateOptions, IComponentInformationProvider componentInformationProvider)
        {
            BootstrapSecUsingCustomComponentInformationProvider(new UpdateOptionsProvider(updateOptions), componentInformationProvider);
        }

        /// <summary>
        /// Fills the sec_input file (via the SecInputWriter) with useful information. Automatically adds the ExpertProperties.
        /// Also transfers the Sec.py and Utilities.py into the specified directory.
        /// </summary>
        /// <param name="updateOptionsProvider">The update options provider.</param>
        /// <param name="componentInformationProvider">The component information provider.</param>
        public void BootstrapSecUsingCustomComponentInformationProvider(IUpdateOptionsProvider updateOptionsProvider, IComponentInformationProvider componentInformationProvider)
        {
            if (updateOptionsProvider == null)
                throw new ArgumentNullException("updateOptionsProvider");
            if (componentInformationProvider == null)
                throw new ArgumentNullException("componentInformationProvider");
            // Communication is rejected before any file is touched, so a failed call leaves the
            // working directory unchanged.
            if (componentInformationProvider.EnableCommunication)
                throw new NotImplementedException("Support for Communication has not been implemented");
            
            SecUtilities.AssertNoEnvironmentVariablesAreSetThatAreUnsupportedByStandaloneBootstrapper();

            // Output files copied in from the sec source folder are removed before the new input
            // is written. This keeps files from an earlier run from being mixed with the new run.
            SecUtilities.CleanOutputFilesFromDirectory(SecUtilities.GetSecSourceFolderPath(), this.workingDirectory);

            // Leftovers from a previous update, such as output.xml, are removed first, so a later
            // failure check cannot read a stale result.
            SecUtilities.CleanUpFilesLeftFromPreviousUpdate(this.workingDirectory);
            
            // The solver tag is written before the expert properties and the plugin setup.
            writer.WriteSolverTag(SolverTag);

            ExpertProperties expertProperties = null;
            if (includeExpertProperties)
            {
                // A container read lock is held while the expert properties are read and written.
                // This keeps the object from changing between the query and the write.
                using (Core.Commands.CurrentContext.AsQueryContext.ContainerReadLock(container.ContainerReference))
                {
                    expertProperties = BaseGetExpertPropertiesQuery.GetExpertPropertiesDataObject(Core.Commands.CurrentContext.AsQueryContext, container);
                    // Pending writes are flushed before the expert properties, so the tag lands
                    // ahead of them.
                    writer.FlushPendingWrites();

                    try
                    {
                        writer.WriteExpertProperties(expertProperties);                        
                    }
                    catch (ReservedInputOrModifierException ex)
                    {
                        // The writer's exception is translated into a user-readable failure naming
                        // the offending property. The original exception stays attached as the
                        // inner exception.
                        throw new UserReadableFailureException("The Expert Properties, " + ex.Name + " is reserved for internal use and must be renamed", ex);
                    }
                    catch (DuplicateInputOrModifierException ex)
                    {
                        // Duplicate definitions are reported the same way, with the property name
                        // and the original exception.
                        throw new UserReadableFailureException("The Expert Properties, " + ex.Name + " is defined multiple times.  Remove one of the definitions", ex);
                    }
                }
                // This is checked only when expert properties were requested. A container without
                // the object fails here with the container reference in the message.
                if (expertProperties == null)
                {
                    throw new InvalidOperationException("Unable to find the ExpertProperties object in container : " + container.ContainerReference);
                }
            }
            

            // Everything still queued is flushed first. After this point pending writes are
            // disabled, so later writes are not held back.
            writer.FlushPendingWrites();
            writer.DisablePendingWrites = true;

            // Additional information depends on the expert properties. It is skipped entirely when
            // includeExpertProperties is false.
            if (expertProperties != null) 
            {
                SecUtilities.WriteAdditionalInformation(writer, expertProperties, 
                    componentInformationProvider.EnableCommunication, this, componentInformationProvider.EnableCaptureStdout, componentInformationProvider.EnableCaptureStderr);
            }

            var secBootstrapPluginNames = this.SecBootstrapPluginNames;
            var secPluginNames = this.SecPluginNames;

            // A component RSM update appends "rsm" and "ekm" to the bootstrap plugins and "ekm" to
            // the plugin list. The abstract lists supplied by the subclass are appended to, not
            // replaced.
            if (componentInformationProvider.IsRsmUpdate)
            {
                secBootstrapPluginNames = ListOperations.Concatenate(secBootstrapPluginNames, ListOperations.Create("rsm", "ekm"));
                secPluginNames = ListOperations.Concatenate(secPluginNames, ListOperations.Create("ekm"));
            }

            // The plugin lists must be final before this call, so the RSM additions above have to
            // come first.
            SecStartHandler.HandleSecBuilderSetup(this.workingDirectory, componentInformationProvider.EnableCommunication, secPluginNames, secBootstrapPluginNames, writer, expertProperties);

            // The populator choice depends on the RSM flag and on whether parallel settings are
            // skipped during component RSM.
            ISecInputPopulator securityInputPopulator = SecInputPopulatorFactory.CreateInputPopulator(updateOptionsProvider, componentInformationProvider.IsRsmUpdate, skipWritingOfParallelSettingsDuringComponentRsm); 

            // This stays null unless the update is a design-point update via RSM, and the
            // populator receives that null.
            IUadpInformationProvider uadpInformationProvider = null;
            if (updateOptionsProvider.IsDesignPointUpdateViaRsm)
            {
                uadpInformationProvider = new UadpInformationProvider(updateOptionsProvider);
                var rsmDpUpdateComponentSettings = GetComponentSettingsForRsmDpUpdate(container);
                // Component-level settings, when present, override the values taken from the
                // update options. Without them the options-based provider is used as is.
                if (rsmDpUpdateComponentSettings != null)
                {
                    var uadpInformationProviderFromUpdateOptionsProvider = uadpInformationProvider;

                    uadpInformationProvider = InformationProviderUtilities.OverrideWithComponentSettingsForRsmDpUpdate(
                        CreateComponentSettingsForRsmDpUpdateProvider(rsmDpUpdateComponentSettings),
                        updateOptionsProvider, uadpInformationProviderFromUpdateOptionsProvider);
                }
            }

            securityInputPopulator.PopulateInputFile(uadpInformationProvider, componentInformationProvider, container.ContainerReference, writer, this.workingDirectory, false, true);
        }

        /// <summary>
        /// This is virtual so subclasses can supply the RSM design-point settings from somewhere
        /// other than the container query. Returning null disables the override.
        /// </summary>
        protected internal virtual ComponentSettingsForRsmDpUpdateEntity GetComponentSettingsForRsmDpUpdate(DataObjectContainer entityContainer)
        {
            return BaseGetComponentSettingsForRsmDpUpdateQuery.GetComponentSettingsForRsmDpUpdateFromContainer(entityContainer);
        }

        /// <summary>
        /// This is virtual so subclasses can wrap the settings entity differently.
        /// </summary>
        protected internal virtual IComponentSettingsForRsmDpUpdateProvider CreateComponentSettingsForRsmDpUpdateProvider(ComponentSettingsForRsmDpUpdateEntity componentSettingsForRsmDpUpdateEntity)
        {
            return new ComponentSettingsForRsmDpUpdateProvider(componentSettingsForRsmDpUpdateEntity);
        }

        public abstract string SolverTag { get; }

        public abstract IEnumerable<string> SecPluginNames { get; }

        public abstract IEnumerable<string> SecBootstrapPluginNames { get; }

        public abstract bool BootstrapApplication { get; }

        public abstract bool BootstrapArguments { get; }
    }

    public class StandaloneSecCleanupHandler
    {
        readonly string workingDirectory;
        readonly string secSourceDirectory;
        readonly DataContainerReference containerReference;

        /// <summary>
        /// Cleanup handler with no containerReference (and therefore no access to the Container.log)
        /// </summary>
        public StandaloneSecCleanupHandler(string workingDirectory)
            : this(null, workingDirectory)
        { 
        }

        /// <summary>
        /// Cleanup handler
        /// </summary>
        /// <param name="containerReference">The container reference.</param>
        /// <param name="workingDirectory">The working directory.</param>
        public StandaloneSecCleanupHandler(DataContainerReference containerReference, string workingDirectory) : this(containerReference, workingDirectory, SecUtilities.GetSecSourceFolderPath())
        {}

        /// <summary>
        /// Only the working directory is validated. A null or empty secSourceDirectory is stored as
        /// given.
        /// </summary>
        protected StandaloneSecCleanupHandler(DataContainerReference containerReference, string workingDirectory, string secSourceDirectory)
        {
            if (string.IsNullOrEmpty(workingDirectory))
                throw new ArgumentNullException("workingDirectory");
            this.workingDirectory = workingDirectory;
            this.secSourceDirectory = secSourceDirectory;
            this.containerReference = containerReference;
        }

        /// <summary>
        /// This removes only the sec input file from the given directory and leaves the output
        /// files in place.
        /// </summary>
        public static void CleanSecInputFileFromDirectory(string directory)
        {
            Melmedex.Rsm.Client.Sec.SecInputWriter.CleanInputFileFromDirectory(directory);
        }

        /// <summary>
        /// Makes sure that output.xml exists (if not - an appropriate exception is thrown). Also checks the output for missing mappings (if it succeeded).
        /// Then removes all the design point files that were promoted to the working directory by the Sec bootstrap process.
        /// </summary>
        public void Clean()
        {
            // The failure check throws when output.xml is missing or the run failed. The finally
            // block still removes the promoted files, and the exception propagates after cleanup.
            try
            {
                SecUtilities.CheckForSecFailureCause(workingDirectory, containerReference);
            }
            finally
            { 
                // This runs even when the failure check throws, so promoted design point files
                // never outlive a failed run.
                SecUtilities.CleanOutputFilesFromDirectory(this.secSourceDirectory, this.workingDirectory);
            }
        }
    }

}
