namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    using System;
    using System.Collections.Generic;

    using Melviren.TabularData;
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
    /// This is the MigrationHandler_16_0_0_190 class. It is called during the migration process to take care
    /// of changes made within EngineeringData.  This migration adds the 'Number of Terms' qualifier to the
    /// Prony data for projects < 16.0.0.190.
    /// </summary>
    public class MigrationHandler_16_0_0_190 : MigrationHandlerBase
    {
        #region << Private Members >>

        /// <summary>
        /// Set when a Prony model is found; reset by UpdateProjectState so each project
        /// is only updated once.
        /// </summary>
        private static bool hasPronyModel;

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
        public MigrationHandler_16_0_0_190() : base("Melmedex.EngineeringData.Commands.Addin:Qualifier_16_0_0_190")
        {
            this.TargetPersistableModelVersion = VersionUtils.StringToVersion("16.0.0.190");
            this.TargetFrameworkVersion = new Version("16.0.134.0");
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
                    _RenamedDataObjects.Clear();

                    MethodResult<string> adaptedEntitiesMR = storage.TryReadString(ADAPTED_ENTITY_MAP);
                    // Any occurrence of "Prony" in the serialized map flags the project.
                    if (adaptedEntitiesMR.Success && adaptedEntitiesMR.ResultObject.Contains("Prony"))
                    {
                        hasPronyModel = true;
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
            if (!hasPronyModel)
            {
                return;
            }
            hasPronyModel = false;

            var propContainers = context.Project.GetContainersByType(EDA_PROJECT_CONTAINER_TYPE);
            foreach (DataContainerReference edaRef in propContainers)
            {
                var edc = context.Project.GetContainerObject(edaRef, "MaterialKey") as EDContainer;
                if (edc != null)
                {
                    using (LockHelper.ContainerWriteLock(context, edaRef))
                    {
                        // Copied into a list before the material data is modified.
                        var materials = new List<DataObject>(edc.GetDataObjectsByType("Material"));
                        foreach (DataObject mat in materials)
                    {
                        IMaterial material = mat.TryBind<IMaterial>();
                        IMaterialProperty mp = material.GetPropertyByType("Prony");
                        if (mp != null)
                        {
                            var pmdColl = mp.MaterialPropertyDatas;
                            foreach (IMaterialPropertyData mpd in pmdColl)
                            {
                                if (mpd != null)
                                {
                                    // The term count is the largest index found, e.g. indices 1,
                                    // 2, 3 give 3. With no rows it stays 0.
                                    var iterator = mpd.GetVariableByType("Index i").Iterator;
                                    int maxValue = 0;
                                    while (iterator.MoveNext())
                                    {
                                        int iValue = iterator.GetAsInteger();
                                        if (iValue > maxValue)
                                        {
                                            maxValue = iValue;
                                        }
                                    }

                                    // a 'Number of Terms' qualifier will be add at the end
                                    var q = new QualifierClass();
                                    // The new qualifier is appended after the existing ones.
                                    q.Name = "Number of Terms";
                                    // Stored as text, the same as other qualifier values.
                                    q.Qualification = maxValue.ToString();
                                    (mpd as ISheet).AddQualifier(q);
                                }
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
