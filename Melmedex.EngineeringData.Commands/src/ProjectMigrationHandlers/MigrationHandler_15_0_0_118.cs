/*
 * Flags, while the project XML is visited, any Engineering Data container whose adapted entity map
 * mentions a Gasket Model and Transverse Shear, and later suppresses the affected Gasket Model
 * properties in the loaded project. Visit runs first over the stored containers and only sets a
 * static flag. The static UpdateProjectState must be called afterwards against the live project,
 * and it does nothing unless that flag was set. When it suppresses anything, it signals the
 * container's outputs and publishes a single warning explaining why.
 */
namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    using System;
    using System.Collections.Generic;

    using Melmedex.Core.Commands;
    using Melmedex.Core.DataModel;
    using Melmedex.Core.DataModel.DataObjects;
    using Melmedex.Core.DataModel.ProjectSystem;
    using Melmedex.Core.Events;
    using Melmedex.Core.Locale;
    using Melmedex.Core.Messaging;
    using Melmedex.Core.Persistence;
    using Melmedex.Core.Persistence.Migration;
    using Melmedex.EngineeringData.Core;
    using Melmedex.EngineeringData.Material;
    using Melmedex.EngineeringData.Utilities;
    using Melmedex.EngineeringData.Utilities.Locking;
    using Melmedex.Utilities;
    using EngineeringData.DataModel;

    using QualifierClass = Melmedex.EngineeringData.Core.QualifierClass;

    /// <summary>
    /// This is the MigrationHandler_15_0_0_118 class. It is called during the migration process to take care
    /// of changes made within EngineeringData.  This migration suppresses Gasket Models whose Transverse Shear
    /// values were missing the units for projects < 15.0.0.118.
    /// </summary>
    public class MigrationHandler_15_0_0_118 : MigrationHandlerBase
    {
        #region << Private Members >>

        private List<string> creepPropNames = new List<string> {"Strain Hardening",
                                                                "Time Hardening",
                                                                "Generalized Exponential",
                                                                "Generalized Graham",
                                                                "Generalized Blackburn",
                                                                "Modified Time Hardening",
                                                                "Modified Strain Hardening",
                                                                "Generalized Garofalo",
                                                                "Exponential Form",
                                                                "Norton",
                                                                "Combined Time Hardening",
                                                                "Rational Polynomial",
                                                                "Generalized Time Hardening" };

        /// <summary>
        /// This static flag links the two phases. Visit sets it on any matching container, and
        /// UpdateProjectState clears it before doing its work. Because it is static, it holds its
        /// value across handler instances until UpdateProjectState is called.
        /// </summary>
        private static bool hasGasketTransverseShear;

        private Dictionary<string, string> _RenamedDataObjects;
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        /// <summary>
        /// Both Visit and UpdateProjectState match on this container type, and containers with any
        /// other container-type are left untouched.
        /// </summary>
        private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";
        private const string EDA_PROJECT_CONTAINER_NAME = "Engineering Data";
        private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";
        private const string SUPPRESSED_DATAOBJECT = "Suppressed_DataObject";

        #endregion << Private Members >>

        /// <summary>
        /// Clears the project data identifiers.
        /// </summary>
        public void ClearProjectDataIdentifiers()
        {
            _ProjectDataIdentifiers.Clear();
        }

        #region Constructors

        /// <summary>
        /// Default Constructor.
        /// </summary>
        public MigrationHandler_15_0_0_118() : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_15_0_0_118")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("15.0.0.118");
            this.TargetFrameworkVersion = new Version("15.0.106.0");
            this.PersistenceScope = PersistenceScope.Project;

            Description = "Engineering Data migration called for ";

            _RenamedDataObjects = new Dictionary<string, string>();
            _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
        }

        #endregion

        /// <summary>
        /// This allows us to visit, editing the XML as necessary during the migration of the project.
        /// </summary>
        /// <param name="storage">Storage.</param>
        /// <param name="context">Context.</param>
        /// <returns>True to drill into the containers, false for a container, otherwise the base result.</returns>
        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            // Returning true for the Containers node lets the visitor descend into each Container
            // child.
            if (storage.Name == "Containers")
            {
                // Drill deeper
                return true;
            }
            // A Container node is only read here, never written. False is returned for every
            // container, matching or not, so this handler does not visit its children.
            if (storage.Name == "Container")
            {
                MethodResult<string> typeMR = storage.TryReadString("container-type");
                if (typeMR.Success && typeMR.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                {
                    _RenamedDataObjects.Clear();

                    // The adapted entity map is read as one string, and the two Contains tests
                    // below are separate substring checks on that whole string, so a match can
                    // come from text anywhere in the map.
                    MethodResult<string> adaptedEntitiesMR = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    if (adaptedEntitiesMR.Success && adaptedEntitiesMR.ResultObject.Contains("Gasket Model"))
                    {
                        if(adaptedEntitiesMR.ResultObject.Contains("Transverse Shear"))
                        {
                            hasGasketTransverseShear = true;
                        }
                    }
                }
                return false;
            }
            // Nodes other than Containers and Container fall through to the base visitor's
            // decision.
            return base.Visit(storage, context);
        }

        /// <summary>
        /// Updates the project state with the migrated values.
        /// </summary>
        /// <param name="context">Context.</param>
        public static void UpdateProjectState(IFullContext context)
        {
            if (!hasGasketTransverseShear)
            {
                return;
            }
            // Clearing the flag before any work means a second call does nothing until Visit sets
            // it again, even if the work below throws.
            hasGasketTransverseShear = false;

            // This stays empty unless at least one gasket model is suppressed, and whether it is
            // empty decides if a warning is published at the end.
            string modMessage = string.Empty;

            var propContainers = context.Project.GetContainersByType(EDA_PROJECT_CONTAINER_TYPE);
            foreach (DataContainerReference edaRef in propContainers)
            {
                // When the object under MaterialKey is not an EDContainer, the as cast gives null
                // and the container is skipped.
                var edc = context.Project.GetContainerObject(edaRef, "MaterialKey") as EDContainer;
                if (edc != null)
                {
                    // The write lock covers the whole container while its materials are read and
                    // changed, and it is released before the warning is published.
                    using (LockHelper.ContainerWriteLock(context, edaRef))
                    {
                        // The materials are copied into a new list, so the loop runs over the set
                        // taken before any property is changed.
                        var materials = new List<DataObject>(edc.GetDataObjectsByType("Material"));
                        foreach (DataObject mat in materials)
                        {
                            IMaterial material = mat.TryBind<IMaterial>();
                            IMaterialProperty gasketModelProp = material.GetPropertyByType("Gasket Model");
                            // Gasket models that are already suppressed are skipped, so running
                            // this again on a project it has already changed neither suppresses
                            // again nor sets the message.
                            if (gasketModelProp != null && !gasketModelProp.Suppressed)
                            {
                                var propQualifierColl = QualifierCollHelper.CreateQualifierColl(string.Empty, string.Empty, "Data Set::int");

                                // The Transverse Shear data is looked up by qualifier collection
                                // rather than by type. If there is none, or it is itself
                                // suppressed, the gasket model is left as it is.
                                IMaterialPropertyData testData = gasketModelProp.GetMaterialPropertyDataByQualifier("Transverse Shear", propQualifierColl);
                                if ( testData != null && !testData.Suppressed)
                                {
                                    // The same text is assigned for each suppressed model, so one
                                    // warning covers any number of them.
                                    modMessage = Message.Format("In prior releases, the Transverse Shear values were missing the units.  " +
                                                                "A solution in Mechanical, in a unit system which would require the values to be converted, will be incorrect. It is not possible to determine if it was used correctly,  nor the intended units, " +
                                                                "therefore to force a review and update of the project, the Gasket Model has been suppressed.  This is done for each instance " +
                                                                "in the project.  We apologize for this inconvenience.");

                                    // The whole Gasket Model property is suppressed, not just its
                                    // Transverse Shear data, and the container is signalled once
                                    // for each suppressed material.
                                    gasketModelProp.Suppressed = true;
                                    edc.SignalOutputsGenerated();
                                }
                            }
                        }
                    }
                }
            }
            // The warning is published once, after every container is processed and its lock
            // released, as a Warning titled Gasket Model Correction.
            if (!string.IsNullOrEmpty(modMessage))
            {
                var newEvent = new StandardMessageEvent(MessageType.Warning, "Gasket Model Correction", "EngineeringData", modMessage, null);
                EventManager.FrameworkInstance.PublishAndWait(newEvent);
            }
        }

        /// <summary>
        /// DeprecatedQualifierMap.
        /// </summary>
        public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>();
    }
}
