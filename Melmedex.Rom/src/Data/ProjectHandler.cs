namespace Melmedex.Rom.Data
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Melmedex.Core.Commands;
    using Melmedex.Core.Commands.Standard;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.DataSpecs;
    using Melmedex.Core.Events;
    using Melmedex.Core.FileManagement.Commands;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Units;
    using Melmedex.ParameterManager.Commands;
    using Melmedex.ParameterManager.Queries;
    using Melmedex.Rom.DataObjects;
    using Melmedex.Rom.Interop.Common;
    using Melmedex.Rom.Interop.Configuration;
    using Melmedex.Rom.Interop.Project;
    using Melmedex.Rom.Utilities;

    /// <summary>
    /// Handles the ROM file container as a data object.
    /// It holds the project file reference, a set of ROM file references, and it provides methods to import and clear ROM files.
    /// </summary>
    [TypeSpec]
    internal class ProjectHandler : IEventObserver, IDisposable
    {
        /// <summary>
        /// Reference to the archived ROM project. It may be null. 
        /// </summary>
        [Spec(Label = "Project file", IsOptional = true)]
        public DataReference ProjectFile;

        /// <summary>
        /// All ROM files (regions and supplemental files) but the archived project. It may be empty.
        /// </summary>
        [Spec(Label = "ROM files")]
        public DataReferenceSet RomFiles { get; set; }

        /// <summary>
        /// Reference to the Workbench project file container. It may be null.
        /// </summary>
        [Spec(Label = "File container")]
        public DataContainerReference FileContainer { get; set; }
        
        /// <summary>
        /// Map of Workbench parameter data references to the solver IDs of the ROM project when the project has been resumed.
        /// </summary>
        [Spec(Label = "Parameter IDs in project")]
        public Dictionary<DataReference, string> ParameterIdsInProject { get; set; }

        /// <summary>
        /// Does the handler have a ready-to-use Rom project? 
        /// </summary>
        public bool IsReadyForConsumption => this.ProjectFile != null;

        /// <summary>
        /// Has the handler no ROM files?
        /// </summary>
        public bool IsEmpty => this.ProjectFile == null && !this.RomFiles.Any();

        /// <summary>
        /// The ROM project that the handler manages.
        /// </summary>
        private readonly Interop.Project.Project _project = new Interop.Project.Project();

        /// <summary>
        /// The map from Workbench parameters to Rom parameters.
        /// </summary>
        private readonly Dictionary<DataReference, ParameterCfg> _workbenchParameterToProjectParameter = new Dictionary<DataReference, ParameterCfg>();

        /// <summary>
        /// The map from Rom parameters to Workbench parameters.
        /// </summary>
        private readonly Dictionary<ParameterCfg, DataReference> _projectParameterToWorkbenchParameter = new Dictionary<ParameterCfg, DataReference>();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectHandler"/> class for the factory.
        /// The actual factory does not use this constructor, but it is needed in this parent class that Workbench uses to create the factory.
        /// </summary>
        protected ProjectHandler()
        {
            // The set and the map start empty rather than null, so IsEmpty, ClearFiles and
            // RebuildParameterMaps can enumerate them before any import.
            this.RomFiles = new DataReferenceSet(Array.Empty<DataReference>());
            this.ParameterIdsInProject = new Dictionary<DataReference, string>();

            // Register for Project events in the constructor
            EventManager.FrameworkInstance.SubscribeTopic(this, "Project");
        }

        /// <summary>
        /// Initializes the <see cref="ProjectHandler"/> class to import ROM files.
        /// </summary>
        /// <param name="fileContainer">Container of all ROM project files.</param>
        public ProjectHandler(DataContainerReference fileContainer)
        {
            this.ProjectFile = null;
            this.FileContainer = fileContainer;
            this.RomFiles = new DataReferenceSet(Array.Empty<DataReference>());
            this.ParameterIdsInProject = new Dictionary<DataReference, string>();

            // Register for Project events in the constructor
            EventManager.FrameworkInstance.SubscribeTopic(this, "Project");
        }
        
        /// <summary>
        /// Unregisters for workbench events when processing disposal.
        /// </summary>
        public void Dispose()
        {
            // The handler unsubscribes before disposing the project, so no further "ProjectSaved"
            // event can reach Resume on a disposed project.
            EventManager.FrameworkInstance.Unsubscribe(this);
            this._project.Dispose();
        }

        /// <summary>
        /// The event Receiver, required by the IEventObserver interface.
        /// This implementation listens to the Save As project events so that the ROM project can be resumed.
        /// </summary>
        /// <param name="eventInformation">The event, with the data .</param>
        public void Receive(IEvent eventInformation)
        {
            // Only a Save As triggers a resume; plain saves are ignored. The cast assumes every
            // "ProjectSaved" event carries a boolean "IsSaveAs" entry.
            if (eventInformation.Name == "ProjectSaved" && (bool)eventInformation.GetData("IsSaveAs"))
            {
                var context = (IProtectedContext)eventInformation.GetData("CommandContext");
                this.Resume(context);
            }
        }

        /// <summary>
        /// Clears the ROM project file.
        /// </summary>
        /// <param name="context">Current command context.</param>
        public void ClearFiles(IProtectedContext context)
        {
            if (this.ProjectFile != null)
            {
                // Each file is disassociated from the container before it is unregistered, and the
                // same order is used for the ROM files below.
                DisassociateFileWithContainerCommand.InvokeAndWait(context, this.ProjectFile, this.FileContainer);
                UnregisterFileCommand.InvokeAndWait(context, this.ProjectFile, true, true);
                // ProjectFile is set to null here so that IsReadyForConsumption turns false and a
                // later SetRomFiles passes its emptiness check.
                this.ProjectFile = null;
            }

            foreach (DataReference romFile in this.RomFiles)
            {
                DisassociateFileWithContainerCommand.InvokeAndWait(context, romFile, this.FileContainer);
                UnregisterFileCommand.InvokeAndWait(context, romFile, true, true);
            }

            // The set is replaced with an empty one rather than modified, so the loop above never
            // enumerates a collection that is being changed.
            this.RomFiles = new DataReferenceSet(Array.Empty<DataReference>());
        }

        /// <summary>
        /// Sets the ROM project and the files it requires to run.
        /// The project is opened once parameters in Workbench have been created.
        /// </summary>
        /// <param name="context">Current command context.</param>
        /// <param name="files">List of full file paths to import.</param>
        public void SetRomFiles(IProtectedContext context, List<string> files)
        {
            // An import onto a handler that already holds files is refused, so ClearFiles has to
            // run first.
            if (this.ProjectFile != null || this.RomFiles.Any())
            {
                throw new Exception("ProjectHandler must be cleared before importing a new set of ROM files.");
            }

            var romFileDatarefs = new List<DataReference>();
            foreach (string filePath in files)
            {
                string fileExtension = Path.GetExtension(filePath);
                // The extension is matched with EndsWith, so any extension ending in
                // Constants.ProjectFileExtension counts as a project file.
                bool isProject = !string.IsNullOrWhiteSpace(fileExtension) && fileExtension.EndsWith(Constants.ProjectFileExtension);
                DataReference fileType = isProject
                    ? FileTypes.Project.GetReference(context)
                    : null;
                // Only project files get an explicit file type. A null type is passed for every
                // other file.
                DataReference romFileReference = RegisterFileCommand.InvokeAndWait(context, filePath, null, fileType);
                // Each file is registered and associated before the duplicate-project check, so a
                // second project file is already in the container when the exception is thrown.
                AssociateFileWithContainerCommand.InvokeAndWait(context, romFileReference, this.FileContainer);
                if (isProject)
                {
                    // Only one project file is allowed per archive. A second one aborts the
                    // import.
                    if (this.ProjectFile != null)
                    {
                        throw new Exception(Message.Format("Multiple project files are contained in the ROM evaluation archive. Only one is supported."));
                    }

                    this.ProjectFile = romFileReference;
                }
                else
                {
                    romFileDatarefs.Add(romFileReference);
                }
            }

            // RomFiles is assigned before the missing-project check, so the supplemental files
            // stay tracked and ClearFiles can still remove them after that exception.
            this.RomFiles = new DataReferenceSet(romFileDatarefs);
            if (this.ProjectFile == null)
            {
                throw new Exception(Message.Format("No ROM project was found in the ROM evaluation archive."));
            }

            this.Resume(context);
        }

        /// <summary>
        /// Opens the ROM project once the parameters are present in the Workbench project.
        /// </summary>
        /// <param name="context">Current command context.</param>
        public void Resume(IProtectedContext context)
        {
            if (this.ProjectFile == null)
            {
                // With no project file there is nothing to open, so this returns without an error.
                // This lets Receive call it on an empty handler.
                return;
            }

            var fullPath = context.Project.FileManager.GetPhysicalFilePath(context, this.ProjectFile);
            // The project has to be resumed from its physical path before the maps are rebuilt,
            // because RebuildParameterMaps reads the project's ParametricSpaceCfg.
            this._project.Resume(fullPath);
            this.RebuildParameterMaps();
        }

        public void AfterImport(IFullContext context, Dictionary<DataReference, string> newParameterSolverIds)
        {
            // The order matters. The maps are rebuilt first, then defaults are seeded so that
            // values lie within the domain. Linking and range narrowing come after.
            this.RemapParameters(newParameterSolverIds);
            this.SetInitialValueOfParameters(context);
            this.LinkProjectParametersToExistingParameters(context);
            this.RestrictParametricSpaceToProject(context);
        }

        public void CreateSnapshotBasedOnRomEvaluation(
            IFullContext context,
            DataReference dp,
            string snapshotDestination)
        {
            // Set and check ParametricSpace values
            var wrongWorkbenchParameter = this._workbenchParameterToProjectParameter
                .Where(kvp => !kvp.Value.ValueBelongsToParameterDomain(ParameterHelper.GetParameterValueSI(context, dp, kvp.Key)))
                .ToDictionary(
                    kvp => kvp.Key,
                    kvp => kvp.Value);

            // Every out-of-domain parameter is reported in one exception, so the user sees all the
            // violations at once instead of the first only.
            if (wrongWorkbenchParameter.Count > 0)
            {
                List<string> paramMessages = new List<string>();

                foreach (KeyValuePair<DataReference, ParameterCfg> kvp in wrongWorkbenchParameter)
                {
                    var parameterCfg = kvp.Value;
                    var workbenchParameter = kvp.Key;
                    // An enabled parameter has a range. A disabled one accepts only its default
                    // value.
                    if (parameterCfg.IsEnabled)
                    {
                        paramMessages.Add(Message.Format(
                                "The parameter {0} must be between {1} [{3}] and {2} [{3}].",
                                workbenchParameter.Name,
                                parameterCfg.MinValue,
                                parameterCfg.MaxValue,
                                parameterCfg.Unit));
                    }
                    else
                    {
                        paramMessages.Add(Message.Format(
                                "The parameter {0} must have the value {1} [{2}].",
                                workbenchParameter.Name,
                                parameterCfg.DefaultValue,
                                parameterCfg.Unit));
                    }
                }

                // Join all the messages into a single exception message
                throw new Exception(string.Join(" ", paramMessages));
            }

            // Only enabled parameters are passed as user values. Disabled ones are left to the
            // project's own values.
            var providedParameters = this._workbenchParameterToProjectParameter
                .Where(kvp => kvp.Value.IsEnabled)
                .ToDictionary(
                    kvp => kvp.Key,
                    kvp => kvp.Value.WorkbenchId);
            var evaluablePoint = this._project.ParametricSpace.EvaluablePoint;
            ParameterHelper.FillUserPoints(context, dp, evaluablePoint, null, providedParameters);
            this._project.EvaluateWholeProject(evaluablePoint, snapshotDestination);
        }

        /// <summary>
        /// Creates the solver ID of each parameter in the project just after the project has been imported.
        /// </summary>
        /// <param name="parameterSolverIdsAfterImport">Solver IDs of the parameters right after import.</param>
        private void RemapParameters(Dictionary<DataReference, string> parameterSolverIdsAfterImport)
        {
            // The old IDs are dropped, so parameters that are missing from the new import lose
            // their mapping.
            this.ParameterIdsInProject.Clear();
            foreach (KeyValuePair<DataReference, string> passedEntry in parameterSolverIdsAfterImport)
            {
                var externalWorkbenchId = passedEntry.Value;
                foreach (ParameterCfg projectEntry in this._project.Configuration.ParametricSpaceCfg)
                {
                    // A Workbench parameter matches on the project's SolverId, but the value
                    // stored is the project's WorkbenchId. RebuildParameterMaps looks parameters
                    // up by that ID.
                    if (projectEntry.SolverId == externalWorkbenchId)
                    {
                        var dp = passedEntry.Key;
                        // Add throws if the same DataReference appears twice, which cannot happen
                        // when it comes from the keys of the passed dictionary.
                        this.ParameterIdsInProject.Add(dp, projectEntry.WorkbenchId);
                        break;
                    }
                }
            }

            this.RebuildParameterMaps();
        }

        /// <summary>
        /// Initializes all parameter values in all design points with the default values of the ROM project so that they match the domain.
        /// This is required because they may take random values after import, and this interferes with any sanity check that are done on them.
        /// </summary>
        /// <param name="context">Current command context.</param>
        private void SetInitialValueOfParameters(IFullContext context)
        {
            // Set initial values to all parameters so that they are within their domain in the ROM project
            foreach (DataReference designPoint in GetAllDesignPointsQuery.InvokeAndWait(context))
            {
                // Values are written as Quantity strings in the ROM unit, for example a default of
                // 2 with unit "mm" becomes "2 [mm]"-style text.
                Dictionary<DataReference, string> parameterToValueInDesignPoint = this._workbenchParameterToProjectParameter.ToDictionary(
                    kvp => kvp.Key,
                    kvp => new Quantity(kvp.Value.DefaultEvaluableValue, kvp.Value.Unit).ToString());

                SetParametersInDesignPointCommand.InvokeAndWait(context, designPoint, parameterToValueInDesignPoint);
            }
        }

        /// <summary>
        /// Sets restricted input parameter domain to have the same bounds as the ROM project.
        /// </summary>
        /// <param name="context">Current command context.</param>
        private void RestrictParametricSpaceToProject(IFullContext context)
        {
            foreach (var t in this._workbenchParameterToProjectParameter)
            {
                RestrictParameterSpec(context, t.Key, t.Value);
            }
        }

        private static void RestrictParameterSpec(IFullContext context, DataReference wbParameter, ParameterCfg romParameter)
        {
            // Only enabled parameters with a QuantitySpec are narrowed. Disabled parameters keep
            // the Workbench range they already have.
            if (GetEntityPropertyQuery.InvokeAndWait(context, wbParameter, "ValueSpec") is QuantitySpec valueSpec && romParameter.IsEnabled)
            {
                var romParameterMin = new Quantity(romParameter.MinValue, romParameter.Unit);
                var romParameterMax = new Quantity(romParameter.MaxValue, romParameter.Unit);

                // Command access property does not work for valueSpec.Min, so direct set 
                valueSpec.Min = Max((Quantity)valueSpec.Min, romParameterMin);
                valueSpec.Max = Min((Quantity)valueSpec.Max, romParameterMax);
            }
        }

        /// <summary>
        /// Helper function to get the minimum of two Quantity objects, equal to the minimum of their cast value in SI unit.
        /// The cast values in SI are used because the workbench Quantity objects are always in SI unit system. 
        /// </summary>
        /// <param name="a">Quantity object.</param>
        /// <param name="b">Quantity object.</param>
        /// <returns>Quantity object corresponding to the minimum of the two Quantity object.</returns>
        private static Quantity Min(Quantity a, Quantity b)
        {
            // A null operand means no bound, so the other value is returned. If both are null, the
            // result is null.
            if (a == null)
            {
                return b;
            }

            if (b == null)
            {
                return a;
            }

            return a < b ? a : b;
        }

        /// <summary>
        /// Helper function to get the maximum of two Quantity objects, equal to the maximum of their cast value in SI unit.
        /// The cast values in SI are used because the workbench Quantity objects are always in SI unit system. 
        /// </summary>
        /// <param name="a">Quantity object.</param>
        /// <param name="b">Quantity object.</param>
        /// <returns>Quantity object corresponding to the maximum of the two Quantity object.</returns>
        private static Quantity Max(Quantity a, Quantity b)
        {
            if (a == null)
            {
                return b;
            }

            if (b == null)
            {
                return a;
            }

            return a > b ? a : b;
        }

        private void LinkProjectParametersToExistingParameters(IFullContext context)
        {
            foreach (var wbToRomParameter in this._workbenchParameterToProjectParameter)
            {
                DataReference dataReference = wbToRomParameter.Key;
                ParameterCfg parameterCfg = wbToRomParameter.Value;
                {
                    // A Workbench parameter that was persisted with the ROM's WorkbenchId already
                    // exists in this project, so the new one is linked to it.
                    if (context.Project.TryGetPersistedDataReference(new PersistentDataId(parameterCfg.WorkbenchId), out var existingProjectParameter))
                    {
                        // association in the current project
                        LinkParameterToParameter(context, dataReference, existingProjectParameter);
                    }

                    // Association in other solver systems
                    var projectHandlers = SolverSystemHandlerDataObject.GetAllSolverSystemHandlers(context)
                        .Select(handler => handler.ProjectHandler)
                        .Where(projectHandler => projectHandler != null && !ReferenceEquals(projectHandler, this));
                    foreach (var projectHandler in projectHandlers)
                    {
                        foreach (var anotherWbToRomParameter in projectHandler._workbenchParameterToProjectParameter)
                        {
                            DataReference anotherReference = anotherWbToRomParameter.Key;
                            var anotherParameterCfg = anotherWbToRomParameter.Value;
                            // Each match across the other handlers links the parameter again, so
                            // when several handlers match, the last link applied wins.
                            if (parameterCfg.RomEquals(anotherParameterCfg))
                            {
                                LinkParameterToParameter(context, dataReference, anotherReference);
                            }
                        }
                    }
                }
            }
        }

        private static void LinkParameterToParameter(IFullContext context, DataReference parameterToModify, DataReference parameterToReference)
        {
            string parameterScope;
            // The name is read under a read lock on the referenced parameter's container.
            using (context.ContainerReadLock(parameterToReference.Container))
            {
                // avoid using command project property here
                parameterScope = (string)context.Project.GetProperty(parameterToReference, "NameInScope");
            }

            try
            {
                SetParameterCommand.InvokeAndWait(context, parameterToModify, parameterScope);
            }
            catch (CommandFailedException e)
            {
                // A failed link is reported as a warning and does not abort the import, so the
                // remaining parameters are still linked.
                Melmedex.Core.Session.PublishMessage(context, MessageType.Warning, "ROMFailedToAssociateParameters", "ROM", Message.Format("When importing a ROM, failed to link a new parameter to {0}.", parameterScope), e.Message);
            }
        }

        /// <summary>
        /// These maps allow object mapping between the workbench and the project.
        /// </summary>
        private void RebuildParameterMaps()
        {
            this._projectParameterToWorkbenchParameter.Clear();
            this._workbenchParameterToProjectParameter.Clear();

            foreach (var keyValuePair in this.ParameterIdsInProject)
            {
                DataReference dataReference = keyValuePair.Key;
                var parameterIdInProject = keyValuePair.Value;
                // First throws if a stored ID is not in the project's configuration, for example
                // when the resumed project no longer defines that parameter.
                ParameterCfg parameter = this._project.Configuration.ParametricSpaceCfg.First(
                    parameterCfg => parameterCfg.WorkbenchId == parameterIdInProject);

                // Both maps are filled from the same entry, so they stay exact inverses of each
                // other.
                this._projectParameterToWorkbenchParameter[parameter] = dataReference;
                this._workbenchParameterToProjectParameter[dataReference] = parameter;
            }
        }
    }
}
