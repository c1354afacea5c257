/*
 * Migrates Engineering Data project containers so that Kinematic Hardening w/ Static Recovery
 * entries carry Reference Units in their Chaboche definition qualifier. The work happens in two
 * steps that share a static flag. ProjectHandler.Visit rewrites the persisted AdaptedEntityMap
 * strings while storage is visited and sets the flag when it sees a matching entity.
 * UpdateProjectState later reads and clears the flag, suppresses the property on each bound
 * material that has it, and publishes one information message. UpdateProjectState does nothing
 * unless Visit has set the flag first.
 */
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Utilities;
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class AddReferenceUnitsToKinematicHardeningStaticRecovery
    {
        private class ProjectHandler : MigrationHandlerBase
        {
            /// <summary>
            /// Compared with the container-type value read from storage; UpdateProjectState queries
            /// containers with the same string literal, so the two must be changed together.
            /// </summary>
            private const string EDA_PROJECT_CONTAINER_TYPE = "Melmedex.EngineeringData.Commands.Addin:Engineering Data";

            private const string EDA_PROJECT_CONTAINER_NAME = "Engineering Data";

            private const string ADAPTED_ENTITY_MAP = "AdaptedEntityMap";

            /// <summary>
            /// Written in place of the whole span that qualifierRegex matches, from the Chaboche
            /// definition prefix through the last [/qual] in the entity.
            /// </summary>
            private const string REPLACEMENT_STRING = "[qual]Definition%:%:Chaboche%$%$Behavior%:%:%$%$Reference Units (Stress%%, Time)%:%:Pa%%, s%:%:dyne cm^-2%, s%,%,MPa%, s%,%,Pa%, s%,%,slinch s^-2 in^-1%, s%,%,slug s^-2 ft^-1%, s%,%,tonne s^-2 mm^-1%, s%$%$source%:%:MELMEDEX[/qual]";

            private Dictionary<PersistentDataId, DataIdentifier> _ProjectDataIdentifiers = new Dictionary<PersistentDataId, DataIdentifier>();

            public static Dictionary<string, string> DeprecatedQualifierMap = new Dictionary<string, string>();

            /// <summary>
            /// The owner, the target model and framework versions from the outer class constants,
            /// the scope and the description are all set on the base class here.
            /// </summary>
            public ProjectHandler() : base(Owned.By<Addin>("AddReferenceUnitsToKinematicHardeningStaticRecovery"))
            {
                base.TargetPersistableModelVersion = VersionUtils.StringToVersion(TARGET_ED_VERSION);
                base.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                base.PersistenceScope = PersistenceScope.All;
                base.Description = "Migration called to add Reference Units to Kinematic Hardening w/ Static Recovery's definition method.";
 
            }

            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                // The Containers node and any node not named Container return true. Only Container
                // nodes are examined, and each of those returns false whether or not it was
                // rewritten.
                if (storage.Name == "Containers")
                {
                    return true;
                }
                if (storage.Name != "Container")
                {
                    return true;
                }
                // A container with no readable container-type, with a different type, or with no
                // AdaptedEntityMap value is left untouched.
                MethodResult<string> containerType = storage.TryReadString("container-type");
                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != EDA_PROJECT_CONTAINER_TYPE)
                {
                    return false;
                }
                MethodResult<string> adaptedEntityMap = storage.TryReadString(ADAPTED_ENTITY_MAP);
                if (!adaptedEntityMap.Success)
                {
                    return false;
                }
                // The map is a "$$"-separated list of entity strings. Empty pieces are dropped, so
                // "a$$$$b" yields two entities and is rewritten without the empty slot.
                string[] entities = adaptedEntityMap.ResultObject.Split(new string[1]
                {
                    "$$"
                }, StringSplitOptions.RemoveEmptyEntries);
                StringBuilder stringBuilder = new StringBuilder();
                Regex propertyDataRegex = new Regex("\\[typ\\]MaterialPropertyData\\[/typ\\]");
                Regex variableRegex = new Regex("\\[typ\\]MaterialVariable\\[/typ\\]");
                Regex propertyRegex = new Regex("\\[prp\\]Kinematic Hardening w/ Static Recovery\\[/prp\\]");
                Regex qualifierRegex = new Regex("\\[qual\\]Definition\\%:\\%:Chaboche\\%\\$\\%\\$Behavior\\%:\\%:.*\\[/qual\\]");
                foreach (string entity in entities)
                {
                    string migratedEntity = entity;
                    bool isPropertyData = propertyDataRegex.Match(entity).Success;
                    // An entity qualifies when it is a MaterialVariable or MaterialPropertyData
                    // entry and names the Kinematic Hardening w/ Static Recovery property; all
                    // other entities are copied unchanged.
                    if ((variableRegex.Match(entity).Success || isPropertyData) && propertyRegex.Match(entity).Success)
                    {
                        // Set for any matching entity, even when qualifierRegex finds no Chaboche
                        // qualifier to replace, so the later suppression step still runs. The flag
                        // is static; UpdateProjectState resets it.
                        hasKinematicHardeningStaticRecovery = true;
                        migratedEntity = Regex.Replace(entity, qualifierRegex.ToString(), REPLACEMENT_STRING);
                    }
                    stringBuilder.Append(migratedEntity);
                    stringBuilder.Append("$$");
                }
                storage.DeleteValue(ADAPTED_ENTITY_MAP);
                // Drops the trailing "$$" added after the last entity, e.g. "a$$b$$" becomes
                // "a$$b". If the map had no non-empty entries the builder is empty and an empty
                // string is written.
                storage.WriteString(ADAPTED_ENTITY_MAP, stringBuilder.Length >= "$$".Length ? stringBuilder.ToString(0, stringBuilder.Length - "$$".Length) : string.Empty);
                return false;
            }
        }

        private const string TARGET_ED_VERSION = "22.1.0.100";

        private const string TARGET_FW_VERSION = "22.1.100.0";

        /// <summary>
        /// Set by Visit and read and cleared by UpdateProjectState. Because it is static, it is
        /// shared by every handler instance until it is cleared.
        /// </summary>
        private static bool hasKinematicHardeningStaticRecovery;

        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Clearing the flag before the loop means a second call does nothing until Visit sets the
        /// flag again.
        /// </summary>
        public static void UpdateProjectState(IFullContext context)
        {
            if (!hasKinematicHardeningStaticRecovery)
            {
                return;
            }
            hasKinematicHardeningStaticRecovery = false;
            string message = string.Empty;
            foreach (DataContainerReference containerRef in context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
            {
                // The write lock covers binding and changing one container's materials and is
                // released by the using block before the next container is processed.
                using (LockHelper.ContainerWriteLock(context, containerRef))
                {
                    EDContainer edContainer = Util.GetEDContainer(context.Project, containerRef);
                    foreach (DataObject item in edContainer.GetDataObjectsByType<MaterialDataObject>())
                    {
                        // Materials that fail to bind come back as null and are skipped.
                        Melmedex.EngineeringData.Material.IMaterial material = context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterial>(item.GetDataReference());
                        if (material != null)
                        {
                            Melmedex.EngineeringData.Material.IMaterialProperty property = material.GetPropertyByType("Kinematic Hardening w/ Static Recovery");
                            // Only properties that are not yet suppressed are changed. Each one
                            // suppressed here sets the message and signals that container's
                            // outputs, while properties that were already suppressed produce no
                            // message.
                            if (property != null && !property.Suppressed)
                            {
                                property.Suppressed = true;
                                message = Melmedex.Core.Locale.Message.Format("In prior releases, there were no Reference Units associated with Kinematic Hardening Static Recovery. A solution in Mechanical will have incorrect results if the solution unit system is not the same as  the defined Reference Units.  To force a review and update of the project, the Kinematic Hardening w/ Static Recovery model has been suppressed. This is done for each instance in the project.  We apologize for this inconvenience.");
                                edContainer.SignalOutputsGenerated();
                            }
                        }
                    }
                }
            }
            // The message is non-empty only if at least one property was suppressed, so at most
            // one event is published per call.
            if (!string.IsNullOrEmpty(message))
            {
                StandardMessageEvent messageEvent = new StandardMessageEvent(MessageType.Information, "Kinematic Hardening w/ Static Recovery Model Correction", "EngineeringData", message);
                EventManager.FrameworkInstance.PublishAndWait(messageEvent);
            }
        }
    }
}
