/*
 * Finds out during project migration whether any Engineering Data container holds a Mullins Effect
 * material property, then suppresses those properties and tells the user why. The project
 * handler's Visit only reads storage. For each Engineering Data container with an
 * AdaptedEntityMap, it scans the MaterialPropertyData objects and sets the static hasMullinsEffect
 * flag when a name starts with Mullins Effect. UpdateProjectState has to run after visiting. It
 * does nothing unless the flag is set, clears it, suppresses each unsuppressed Mullins Effect
 * property under a container write lock, and then publishes a single info message.
 */
using System;
using System.Collections.Generic;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.EngineeringData.DataModel;
using Melmedex.EngineeringData.Core;
using Melmedex.EngineeringData.Material;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.Core.Messaging;
using Melmedex.Core.Events;
using Melmedex.Core.Locale;

namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    public class MigrationHandler_19_0_0_100
    {
        private const string TARGET_ED_VERSION = "19.0.0.100";
        private const string TARGET_FW_VERSION = "19.0.78.0";

        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler()
                : base(Owned.By<Addin>(""))
            {
                TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                TargetFrameworkVersion = new Version(TARGET_FW_VERSION);
                PersistenceScope = PersistenceScope.WBProject;
                Description = "Migration called for notification of Mullins model unit defect.";
            }

            /// <summary>
            /// Returns false for every Container once it is handled; this handler reads values but
            /// never writes them.
            /// </summary>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == "Containers")
                {
                    return true;
                }
                if (storage.Name != "Container")
                {
                    return base.Visit(storage, context);
                }
                if (storage.Name != "Container")
                {
                    return false;
                }
                MethodResult<string> containerType = storage.TryReadString("container-type");
                if (!containerType.Success)
                {
                    return false;
                }
                if (containerType.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }
                MethodResult<string> adaptedEntityMapData = storage.TryReadString("AdaptedEntityMap");
                if (!adaptedEntityMapData.Success)
                {
                    return false;
                }

                // This handler is not interested in doing any modifications, we are checking whether or not a
                // mullins model is present in the project.
                IEnumerable<IStorageObjectWriter> propertyData;
                MigrationHelpers.TryGetDataObjectsByType(storage, "MaterialPropertyData", out propertyData);
                foreach (var property in propertyData)
                {
                    var name = property.TryReadString("object-name");
                    // Names are matched by prefix, so any name that begins with Mullins Effect
                    // counts. One match is enough, so the loop stops there.
                    if (name.Success && name.ResultObject.StartsWith("Mullins Effect"))
                    {
                        hasMullinsEffect = true;
                        break;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// This static flag links the storage visit to the later UpdateProjectState call. Only
        /// Visit sets it, and only UpdateProjectState clears it.
        /// </summary>
        private static bool hasMullinsEffect = false;

        /// <summary>Suppress any Mullins properties and send a standard message</summary>
        public static void UpdateProjectState(IFullContext context)
        {
            if (!hasMullinsEffect)
            {
                return;
            }
            // The flag is cleared before any work, so a second call does nothing unless another
            // visit sets it again.
            hasMullinsEffect = false;

            string message = string.Empty;
            foreach (DataContainerReference contRef in context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
            {
                // Each container is changed while its write lock is held; the lock is released
                // when the using block ends.
                using (LockHelper.ContainerWriteLock(context, contRef))
                {
                    EDContainer cont = Util.GetEDContainer(context.Project, contRef, false);

                    foreach (var data in cont.GetDataObjectsByType<MaterialDataObject>())
                    {
                        IMaterial mat = context.Project.TryBind<IMaterial>(data.GetDataReference());
                        if (mat != null)
                        {
                            IMaterialProperty mullinsEffect = mat.GetPropertyByType("Mullins Effect");
                            // Properties that are already suppressed are skipped, so they neither
                            // change nor cause the message.
                            if (mullinsEffect != null && !mullinsEffect.Suppressed)
                            {
                                mullinsEffect.Suppressed = true;
                                message = Message.Format("In prior releases, the units of the Material Constant M in the Mullins Effect model were incorrect.  "
                                + "A solution in Mechanical will have incorrect results if the solution unit system caused the values to be converted.  "
                                + "To force a review and update of the project, the Mullins Effect model has been suppressed.  "
                                + "This is done for each  instance in the project.  We apologize for this inconvenience.");
                                // The container signals generated outputs once for every property
                                // it suppresses.
                                cont.SignalOutputsGenerated();
                            }
                        }
                    }
                }
            }

            // message stays empty unless at least one property was suppressed, so the info event
            // is published at most once per call, however many properties changed.
            if (!string.IsNullOrEmpty(message))
            {
                var payLoad = new StandardMessageEvent(MessageType.Info, "Mullins Effect Model Correction", "EngineeringData", message, null);
                EventManager.FrameworkInstance.PublishAndWait(payLoad);
            }
        }
    }
}
