/*
 * Detects, while the project XML is visited, Engineering Data containers whose adapted entity map
 * mentions the Tool-Narayanaswamy w/ Fictive Temperature shift function, and then adds Fictive
 * Zero Thermal Strain Temperature data to each matching material in the live project. Visit only
 * sets a static flag. The static UpdateProjectState must be called afterwards, and it does nothing
 * unless that flag is set. The new data is built from the master material's default for that
 * property, created under the material's Shift Function property, and given the value 0.0 with an
 * empty unit string. Nothing is suppressed and no message is published.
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
    /// This is the MigrationHandler_16_0_0_200 class. It is called during the migration process to take care
    /// of changes made within EngineeringData.  This migration adds the Fictive Zero Thermal Strain Temperature
    /// to the Tool-Narayanaswamy w/ Fictive Temperature Shift Function for projects < 16.0.0.200.
    /// </summary>
    public class MigrationHandler_16_0_0_200 : MigrationHandlerBase
    {
        #region << Private Members >>

        /// <summary>
        /// Because this flag is static, it carries the result of Visit on any instance over to the
        /// static UpdateProjectState, which clears it.
        /// </summary>
        private static bool hasTNFShiftFunction;

        private Dictionary<string, string> _RenamedDataObjects;
        private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();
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
        public MigrationHandler_16_0_0_200() : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_200")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.200");
            this.TargetFrameworkVersion = new Version("16.0.139.0");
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
            // Returning true here descends from Containers into each Container child.
            if (storage.Name == "Containers")
            {
                // Drill deeper
                return true;
            }
            // Every Container returns false after being read, so its children are not visited, and
            // nothing is written back to the XML.
            if (storage.Name == "Container")
            {
                MethodResult<string> typeMR = storage.TryReadString("container-type");
                if (typeMR.Success && typeMR.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                {
                    _RenamedDataObjects.Clear();

                    MethodResult<string> adaptedEntitiesMR = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    // Both tests are substring checks on the whole map string, so the flag is set
                    // when the two texts appear anywhere in it.
                    if (adaptedEntitiesMR.Success && adaptedEntitiesMR.ResultObject.Contains("Shift Function"))
                    {
                        if (adaptedEntitiesMR.ResultObject.Contains("Tool-Narayanaswamy w/ Fictive Temperature"))
                        {
                            hasTNFShiftFunction = true;
                        }
                    }
                }
                return false;
            }
            return base.Visit(storage, context);
        }

        /// <summary>
        /// Updates the project state with the migrated values.
        /// </summary>
        /// <param name="context">Context.</param>
        public static void UpdateProjectState(IFullContext context)
        {
            if (!hasTNFShiftFunction)
            {
                return;
            }

            // Clearing the flag before the work means a repeated call does nothing until Visit
            // sets the flag again, even if the work below throws.
            hasTNFShiftFunction = false;

            var propContainers = context.Project.GetContainersByType(EDA_PROJECT_CONTAINER_TYPE);
            foreach (DataContainerReference edaRef in propContainers)
            {
                // Objects that are not an EDContainer fail the as cast and are skipped.
                var edc = context.Project.GetContainerObject(edaRef, "MaterialKey") as EDContainer;
                if (edc != null)
                {
                    // The write lock is held while all new property data in this container is
                    // created.
                    using (LockHelper.ContainerWriteLock(context, edaRef))
                    {
                        // The loop runs over a copy of the materials taken before any new data is
                        // created.
                        var materials = new List<DataObject>(edc.GetDataObjectsByType("Material"));
                        foreach (DataObject mat in materials)
                        {
                            IMaterial material = mat.TryBind<IMaterial>();
                            IMaterialProperty shiftFunctionProp = material.GetPropertyByType("Shift Function");
                            if (shiftFunctionProp != null)
                            {
                                // Only shift functions that already hold C1-C3 data for this model
                                // get the new entry. This lookup passes null as its last argument.
                                if (shiftFunctionProp.GetMaterialPropertyDataByType("C1-C3", "Tool-Narayanaswamy w/ Fictive Temperature", null) != null)
                                {
                                    // The property's current qualifiers are copied into a new
                                    // collection, so the default data is looked up with the same
                                    // qualifier settings as this material.
                                    IQualifierColl propQualifierColl = shiftFunctionProp.QualifierColl;
                                    IMaterialPropertyData defaultMaterialPropertyData = Commands.Util.GetPropertyData(Commands.Addin.masterMaterial, "Shift Function", "Fictive Zero Thermal Strain Temperature", QualifierCollHelper.CreateQualifierColl(propQualifierColl.Iterator) as QualifierCollClass);
                                    // The new data is created under the reference of this
                                    // material's Shift Function property. It is then bound back to
                                    // an IMaterialPropertyData through the returned reference, so
                                    // that its variable can be set.
                                    DataReference mtlPropRef = DataModel.Addin.GetPropertyDataReference(shiftFunctionProp);
                                    DataReference mtlPropDataReference = CreateMaterialPropertyData.DoCreateMaterialPropertyData(context, defaultMaterialPropertyData, mtlPropRef);
                                    IMaterialPropertyData propertyData = Commands.Util.TryBind<IMaterialPropertyData>(context, mtlPropDataReference);

                                    var fzsTempVariable = propertyData.GetVariableByType("Fictive Zero Thermal Strain Temperature");
                                    // Datum 0 is overwritten with 0.0 and an empty unit string,
                                    // whatever value the master default carried.
                                    fzsTempVariable.SetDatum(0, 0.0, "", false);
                                }
                           }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// DeprecatedQualifierMap.
        /// </summary>
        public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>();
    }
}
