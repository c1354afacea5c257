/*
 * Moves each PolyflowSolution's SolverCommandMode into a component solve settings entity in two
 * phases that share the jobRunModes dictionary. During the storage walk, Visit finds
 * PolyflowSolution objects in PolyflowSolution containers. It maps their SolverCommandMode to a
 * JobRunMode keyed by the parent object's SubName and strips that member from the stored member
 * data. After loading, the IPostMigrationStep.Migrate step looks up the container for each key. It
 * creates or fetches the settings entity through the factory under a container write lock and sets
 * its UpdateOption. The post step therefore has work only if Visit ran first in the same load.
 */
namespace Melmedex.Polyflow.Migration
{
    using Melmedex.Addins.Infrastructure.Interfaces;
    using Melmedex.Addins.Infrastructure.Migration;
    using Melmedex.Addins.Infrastructure.Solving.Data;
    using Melmedex.Core.Addins;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence;
    using Melmedex.JobManager.Data;
    using Melmedex.Polyflow.Data;
    using Melmedex.Utilities;
    using System;
    using System.Collections.Generic;
    using Melmedex.Core.Persistence.Migration;

    /// <summary>
    /// Handles migration of PolyflowSolution entity to new ComponentSolveSettingsEntity.
    /// </summary>
    /// <remarks>
    /// Updates SolverCommandMode property in PolyflowSolution to HiddenPollingComponentSolveSettings entity
    /// and in turn to JobManager.Data.ComponentSolveSettingsEntity
    /// </remarks>
    public class PolyflowComponentSolveSettingsMigrationHandler : ComponentSolveSettingsMigrationHandler, IPostMigrationStep
    {
        /// <summary>
        /// Key is the SubName of the parent of each migrated PolyflowSolution object, later matched
        /// against container names; value is the mapped run mode. It is cleared at the Storage node
        /// and again after the post step.
        /// </summary>
        private Dictionary<string, JobRunMode> jobRunModes;

        /// <summary>
        /// Initializes a new instance of the <see cref="PolyflowComponentSolveSettingsMigrationHandler"/> class.
        /// </summary>
        public PolyflowComponentSolveSettingsMigrationHandler(string fullyQualifiedHandlerName,
            string entityName,
            string containerType,
            PolyFlowComponentSolveSettingsEntityFactory factory) : base(fullyQualifiedHandlerName, entityName, containerType, factory)
        {
            this.jobRunModes = new Dictionary<string, JobRunMode>();
        }

        /// <summary>
        /// Enumerator for SolverCommandMode.
        /// </summary>
        public enum SolverCommandModeEnum
        {
            /// <summary>
            /// Foreground
            /// </summary>
            Foreground,

            /// <summary>
            ///  Background
            /// </summary>
            Background
        }

        /// <inheritdoc/>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // The Storage root starts a new pass, so mappings from an earlier pass are dropped
            // before any container is read.
            if (storage.Name == "Storage")
            {
                this.jobRunModes.Clear();
                return true;
            }

            if (storage.Name == "Containers")
            {
                return true;
            }

            // A Container node is handled entirely here: it answers false whatever its type and is
            // never passed to base.Visit.
            if (storage.Name == "Container")
            {
                MethodResult<string> containerType = storage.TryReadString("container-type");

                // Only PolyflowSolution containers are scanned; a failed read of container-type
                // skips the container.
                if (containerType.Success && containerType.ResultObject == "Melmedex.Polyflow.Addin:PolyflowSolution")
                {
                    foreach (IStorageObjectWriter obj in storage.Objects)
                    {
                        // Among the container's children, only Object elements whose class-type is
                        // PolyflowSolution are rewritten.
                        if (obj.Name.Equals("Object") && ((IStorageObjectReader)obj).ReadString("class-type") == "PolyflowSolution")
                        {
                            this.HandlePolySolutionSource(obj as XmlStorageObject);
                        }
                    }
                }

                return false;
            }

            return base.Visit(storage, context);
        }

        private void HandlePolySolutionSource(XmlStorageObject objectStorage)
        {
            // A copy of the parsed members is edited, then serialized back over member-data.
            Dictionary<string, string> memberDataDictionary = new Dictionary<string, string>(ProjectPersistDataHelper.GetDataObjectMembers(objectStorage));

            // An object with no member data, or one without SolverCommandMode, stops the migration
            // with a MigrationException naming this handler.
            if (memberDataDictionary.Count == 0)
            {
                throw new MigrationException(Message.Format("No object member data was found in the {0} entity for handler: {1}", "PolyflowSolution", this.FullyQualifiedHandlerName));
            }

            if (memberDataDictionary.ContainsKey("SolverCommandMode"))
            {
                JobRunMode jobRunMode;
                // Quotes are trimmed and the parse ignores case, so a stored "background" yields
                // Background. Enum.Parse also accepts numbers: "1" gives Background, while "7"
                // gives an undefined value that the default branch maps to Solve. Any other
                // unknown text throws ArgumentException.
                SolverCommandModeEnum solverCommandModeEnum = (SolverCommandModeEnum)Enum.Parse(typeof(SolverCommandModeEnum), memberDataDictionary["SolverCommandMode"].Trim(new char[] { '"' }), true);
                switch (solverCommandModeEnum)
                {
                    case SolverCommandModeEnum.Foreground:
                        jobRunMode = JobRunMode.Solve;
                        break;
                    case SolverCommandModeEnum.Background:
                        jobRunMode = JobRunMode.BackgroundSolve;
                        break;
                    default:
                        jobRunMode = JobRunMode.Solve;
                        break;
                }

                // Dictionary.Add throws if two PolyflowSolution objects in one pass have parents
                // with the same SubName.
                this.jobRunModes.Add(objectStorage.ParentObject.SubName, jobRunMode);

                // Remove SolverCommandMode property for PolyflowSolution
                memberDataDictionary.Remove("SolverCommandMode");
                string result = ProjectPersistDataHelper.ConvertDictionaryToString(memberDataDictionary);

                // Update member data for PolyFlowSolution
                objectStorage.WriteString("member-data", result);
            }
            else
            {
                throw new MigrationException(Message.Format("No \"SolverCommandMode\" property could be found in the {0} entity for handler: {1}", "PolyflowSolution", this.FullyQualifiedHandlerName));
            }
        }

        #region IPostMigrationStep
        /// <inheritdoc/>
        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // The finally block empties jobRunModes even when a lookup or entity creation throws.
            try
            {
                // Update or create a ComponentSolveSettingsEntity with the SolveOption based on each containers SolverCommandMode
                foreach (KeyValuePair<string, JobRunMode> pair in this.jobRunModes)
                {
                    // Retrieve container
                    DataContainerReference targetContainer = null;
                    // Linear search by name over containers of this handler's ContainerType; the
                    // first match wins.
                    foreach (DataContainerReference container in context.Project.GetContainersByType(this.ContainerType))
                    {
                        if (container.Name == pair.Key)
                        {
                            targetContainer = container;
                            break;
                        }
                    }

                    // A missing container is reported as an error event, published synchronously,
                    // and skipped so the remaining entries are still processed.
                    if (targetContainer == null)
                    {
                        //Report error if container could not be found. Should not happen.
                        StandardMessageEvent evt2 = new StandardMessageEvent(
                                                MessageType.Error,
                                                "Error Message Event",
                                                "Message Source",
                                                "Post Migration Step" + "\n\n" + Message.Format("Couldn't find the container named {0}. The ComponentSolveSettingsEntity could not be created for this container", pair.Key),
                                                string.Empty);

                        EventManager.FrameworkInstance.PublishAndWait(evt2);
                        continue;
                    }

                    // Retrieve port container object
                    DataObjectContainer container2 = context.Project.GetContainerObject(targetContainer, containerKey) as DataObjectContainer;

                    // The entity is created and its UpdateOption set under a write lock on its
                    // container.
                    ComponentSolveSettingsEntity component = null;
                    using (context.CommandContext.ContainerWriteLock(container2.ContainerReference))
                    {
                        // If requested entity is existing it will be added to dataObject with Create method,
                        // else entity with given name will be created
                        component = this.ComponentSolveSettingsFactory.Create(this.EntityName, container2);

                        // Update component.
                        component.UpdateOption = pair.Value;
                    }
                }
            }
            finally
            {
                this.jobRunModes.Clear();
            }
        }
    }
    #endregion
}
