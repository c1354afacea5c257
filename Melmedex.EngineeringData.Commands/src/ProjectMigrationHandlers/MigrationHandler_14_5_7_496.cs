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
    /// This is the MigrationHandler_14_5_7_496 class. It is called during the migration process to take care
    /// of changes made within EngineeringData.  This migration corrects the units of the Reference Temperature
    /// of the Shift Function for projects < 14.5.0.496.
    /// </summary>
    public class MigrationHandler_14_5_7_496 : MigrationHandlerBase
    {
        #region << Private Members >>

        /// <summary>
        /// Set by Visit while the XML is read and consumed by the static UpdateProjectState, so the
        /// flag carries state across the two phases and is shared by every instance.
        /// </summary>
        private static bool hasShiftFunction;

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
        public MigrationHandler_14_5_7_496() : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_14_5_7_496")
        {
            // Projects saved below this model version are the ones this handler migrates.
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("14.5.0.496");
            this.TargetFrameworkVersion = new Version("14.5.451.0");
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
            if (storage.Name == "Containers")
            {
                // Drill deeper
                return true;
            }
            if (storage.Name == "Container")
            {
                MethodResult<string> typeMR = storage.TryReadString("container-type");
                if (typeMR.Success && typeMR.ResultObject == EDA_PROJECT_CONTAINER_TYPE)
                {
                    // Reset per Engineering Data container so entries gathered for one container
                    // do not carry into the next.
                    _RenamedDataObjects.Clear();

                    MethodResult<string> adaptedEntitiesMR = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    // A plain substring test on the whole serialized map, so a name like "Shift
                    // Function" inside any text sets the flag, not only a real property entry.
                    if (adaptedEntitiesMR.Success && adaptedEntitiesMR.ResultObject.Contains("Shift Function"))
                    {
                        // The third test is implied by the second, since any text containing the
                        // fictive-temperature name also contains "Tool-Narayanaswamy".
                        if (adaptedEntitiesMR.ResultObject.Contains("William-Landel-Ferry") ||
                            adaptedEntitiesMR.ResultObject.Contains("Tool-Narayanaswamy") ||
                            adaptedEntitiesMR.ResultObject.Contains("Tool-Narayanaswamy w/ Fictive Temperature"))
                        {
                            hasShiftFunction = true;
                        }
                    }
                }
                // Returning false stops the visitor from descending into the container; only the
                // flag is recorded here and the objects are changed later in UpdateProjectState.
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
            // Nothing was flagged during Visit, so the project is left untouched.
            if(!hasShiftFunction)
            {
                return;
            }

            // Cleared before the work starts so the next project opened in the same session is not
            // migrated from this project's flag.
            hasShiftFunction = false;

            string modMessage = string.Empty;

            var propContainers = context.Project.GetContainersByType(EDA_PROJECT_CONTAINER_TYPE);
            foreach (DataContainerReference edaRef in propContainers)
            {
                var edc = context.Project.GetContainerObject(edaRef, "MaterialKey") as EDContainer;
                if(edc != null)
                {
                    // The write lock is held for the whole container while its materials are
                    // changed.
                    using (LockHelper.ContainerWriteLock(context, edaRef))
                    {
                        // Copied into a list so the enumeration is not tied to the container while
                        // its objects are modified.
                        var materials = new List<DataObject>(edc.GetDataObjectsByType("Material"));
                        foreach (DataObject mat in materials)
                        {
                            IMaterial material = mat.TryBind<IMaterial>();
                            IMaterialProperty shiftFunctionProp = material.GetPropertyByType("Shift Function");
                            if(shiftFunctionProp != null)
                            {
                                IMaterialPropertyData propertyDataWLF = shiftFunctionProp.GetMaterialPropertyDataByType("Shift Function", "William-Landel-Ferry", string.Empty);
                                // The unit is fixed before the suppression checks below, because
                                // UpdateReferenceTemperatureUnit skips data that is already
                                // suppressed.
                                UpdateReferenceTemperatureUnit(propertyDataWLF);

                                IMaterialPropertyData propertyDataToolNara = shiftFunctionProp.GetMaterialPropertyDataByType("Shift Function", "Tool-Narayanaswamy", string.Empty);
                                UpdateReferenceTemperatureUnit(propertyDataToolNara);

                                // The fictive-temperature model is looked up under "C1-C3", not
                                // "Shift Function", as its data is stored under a different table
                                // type.
                                IMaterialPropertyData propertyDataToolNaraFT = shiftFunctionProp.GetMaterialPropertyDataByType("C1-C3", "Tool-Narayanaswamy w/ Fictive Temperature", string.Empty);
                                UpdateReferenceTemperatureUnit(propertyDataToolNaraFT);

                                if ((propertyDataWLF != null && !propertyDataWLF.Suppressed) ||
                                    (propertyDataToolNara != null && !propertyDataToolNara.Suppressed) ||
                                    (propertyDataToolNaraFT != null && !propertyDataToolNaraFT.Suppressed))
                                {
                                    // The message text is the same every time, so setting it again
                                    // for each material only records that at least one change was
                                    // made.
                                    modMessage = Message.Format("In prior releases, the Reference Temperature for the Shift Function was missing the units.  " +
                                                                "A solution in Mechanical, will have the TOFFST command applied to the Reference Temperature giving incorrect results, " +
                                                                "therefore to force a review and update of the project, the Shift Function has been suppressed.  This is done for each instance " +
                                                                "in the project.  We apologize for this inconvenience.");

                                    if (propertyDataWLF != null && !propertyDataWLF.Suppressed)
                                    {
                                        propertyDataWLF.Suppressed = true;
                                    }

                                    if (propertyDataToolNara != null && !propertyDataToolNara.Suppressed)
                                    {
                                        propertyDataToolNara.Suppressed = true;
                                    }

                                    if( propertyDataToolNaraFT != null && !propertyDataToolNaraFT.Suppressed)
                                    {
                                        propertyDataToolNaraFT.Suppressed = true;
                                    }

                                    // Raised once for each material that had at least one model
                                    // newly suppressed.
                                    edc.SignalOutputsGenerated();
                                }
                            }
                        }
                    }
                }
            }
            // A single warning is published for the whole project, not one per material, and only
            // when something was suppressed.
            if(!string.IsNullOrEmpty(modMessage))
            {
                var newEvent = new StandardMessageEvent(MessageType.Warning, "Shift Function Model Correction", "EngineeringData", modMessage, null);
                EventManager.FrameworkInstance.PublishAndWait(newEvent);
            }
        }

        /// <summary>
        /// Update the Reference Temperature with any unit it was missing.  We need to force a change to the project due to Mechanical 
        /// issues with TOFFST applied to a temperature with no units.  We suppress the shift function, which alerts the user that
        /// something has been changed and needs to be reviewed.
        /// </summary>
        /// <param name="propertyData">The property data to update.  Could be null.</param>
        private static void UpdateReferenceTemperatureUnit(IMaterialPropertyData propertyData)
        {
            // Each of the three shift-function models may be absent from a material, so null is
            // expected here.
            if (propertyData == null)
            {
                return;
            }

            if (propertyData != null && !propertyData.Suppressed)
            {
                //Get the correct units per what the project was set to.
                var unitsString = propertyData.GetQualifierActiveOptionByName("Reference Units (Temperature)");
                // Falls back to the combined temperature-and-time qualifier when the
                // temperature-only one is empty.
                unitsString = !string.IsNullOrEmpty(unitsString) ? unitsString : propertyData.GetQualifierActiveOptionByName("Reference Units (Temperature, Time)");
                // The temperature unit is the first comma-separated part, e.g. "C,s" gives "C".
                // When both qualifiers are empty there is no unit to apply, so the data is left as is.
                var unitParts = (unitsString ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (unitParts.Length == 0)
                {
                    return;
                }
                var TemperatureUnit = unitParts[0];

                //Force it to the correct Temperature units.
                var refTempVariable = propertyData.GetVariableByType("Reference Temperature");
                var datumVar = refTempVariable.GetDatum(0, false);
                // Writes the existing value back with the unit attached, so the number stays the
                // same and only its unit changes.
                refTempVariable.SetDatum(0, datumVar.Value, TemperatureUnit, false);
            }
        }

        public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>();
    }
}
