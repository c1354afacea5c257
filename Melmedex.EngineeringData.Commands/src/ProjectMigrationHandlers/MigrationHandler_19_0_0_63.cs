using System;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using IronPython.Runtime;

using Melmedex.Core.Units;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Locale;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Commands;
using Melmedex.Utilities;
using Melmedex.EngineeringData.Utilities.Locking;
using Melmedex.EngineeringData.DataModel;
using Melviren.TabularData;
using Melmedex.EngineeringData;
using Melmedex.EngineeringData.Commands.ProjectMigrationHandlers;
using Melmedex.Core.Events;
using Melmedex.Core.Messaging;
using Melmedex.EngineeringData.Core;
using Melmedex.Core;
using Melmedex.EngineeringData.Utilities;


namespace Melmedex.EngineeringData.Commands.ProjectMigrationHandlers
{
    /// <summary>
    /// A migrator handler class to migrate from 19.0.0.63 to 19.0.0.65
    /// This is to correct the units on the gasket model. TSMS units were incorrect, so we'll indicate to the user.
    /// </summary>
    [Melmedex.Utilities.MelvirenInternal]
    public class MigrationHandler_19_0_0_63
    {
        const string TARGET_ED_VERSION = "19.0.0.65";
        const string TARGET_FW_VERSION = "19.0.30.0";

        internal static MigrationHandlerBase ProjectMigration()
        {
            return new ProjectHandler();
        }

        /// <summary>
        /// Update project for Gasket model - unit mismatches
        /// </summary>
        public static void UpdateProjectState(Melmedex.Core.Commands.IFullContext context)
        {
            if (!hasTSMS)   
                return;
            hasTSMS = false;

            // We may need to suppress the gasket model.
            string gasketMsg = string.Empty;

            // Get all ED containers.
            foreach (Melmedex.Core.DataModel.ProjectSystem.DataContainerReference dcr in context.Project.GetContainersByType("Melmedex.EngineeringData.Commands.Addin:Engineering Data"))
            {
                using (var writeLock = Melmedex.EngineeringData.Utilities.Locking.LockHelper.ContainerWriteLock(context, dcr))
                {
                    EDContainer edCont = Util.GetEDContainer(context.Project, dcr, false);

                    foreach (Melmedex.EngineeringData.DataModel.MaterialDataObject mdo in edCont.GetDataObjectsByType<Melmedex.EngineeringData.DataModel.MaterialDataObject>())
                    {
                        Melmedex.EngineeringData.Material.IMaterial m = context.Project.TryBind<Melmedex.EngineeringData.Material.IMaterial>(mdo.GetDataReference());
                        if (m == null)
                            continue;

                        // Gasket Model?
                        Melmedex.EngineeringData.Material.IMaterialProperty gasketProp = m.GetPropertyByType("Gasket Model");
                        if (gasketProp != null)
                        {
                            // Does it have TSMS?

                            var qualityColl = QualifierCollHelper.CreateQualifierColl(new Dictionary<string, string>() {
                                {"Definition", ""}, {"Behavior", ""}, {"Data Set", "1"} }, true);

                            var data = gasketProp.GetMaterialPropertyDataByQualifier("Transverse Shear and Membrane Stiffness", qualityColl);

                            if (data != null)
                            {
                                if (!gasketProp.Suppressed)
                                {
                                    gasketProp.Suppressed = true;
                                    gasketMsg = Message.Format("In prior releases, the units of the Transverse Shear inputs for the Transverse Shear and Membrane Stiffness parameters were incorrect.  A solution in Mechanical will have incorrect results if the solution unit system caused the values to be converted.  To force a review and update of the project, the Gasket model has been suppressed.  This is done for each  instance in the project.  We apologize for this inconvenience.");
                                    edCont.SignalOutputsGenerated();
                                }
                            }
                        }
                    } // Next data object.
                }
            }

            // Raise alerts
            if (!string.IsNullOrEmpty(gasketMsg))
            {
                // Send message to user so they can rerun the project.
                StandardMessageEvent a = new StandardMessageEvent(
                        MessageType.Alert, // Type
                        "Gasket Model Correction", // Action
                        "EngineeringData", // Module
                        gasketMsg, // Body
                        null // Exception Info
                        );
                EventManager.FrameworkInstance.PublishAndWait(a);
            }
        }
        #region Project Version Migration Handler

        /// <summary>
        /// Handles the migration of the XML file(s) for a project.
        /// </summary>
        private class ProjectHandler : MigrationHandlerBase
        {
            public ProjectHandler()
                : base(Owned.By<Addin>("MigrationHandler_19_0_0_63"))
            {
                // We know what project file version and framework we can switch to, but the specific Addin isn't until we actually do the work
                this.TargetPersistableModelVersion = new Version(TARGET_ED_VERSION);
                this.TargetFrameworkVersion = new Version(TARGET_FW_VERSION);

                this.PersistenceScope = PersistenceScope.Project;
                this.Description = string.Format("Migration called to modify gasket model TSMS, if present, units from F/L^3 to F/L^2");
            }

            /// <summary>
            /// Visits an object and does the migration work.
            /// </summary>
            /// <param name="storage">
            /// The storage object being visited.
            /// </param>
            /// <returns>
            /// Returns true to have the visitor visit this object's children, false otherwise.
            /// </returns>
            public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
            {
                if (storage.Name == "Containers") // capture the Containers, but process the children as if not here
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

                // Skip if this isn't an EngineeringDataContainer
                var result = storage.TryReadString("container-type");
                if (!result.Success)
                {
                    return false;
                }

                if (result.ResultObject != "Melmedex.EngineeringData.Commands.Addin:Engineering Data")
                {
                    return false;
                }

                // Check if this Container has a populated EntityMap (which is all of the adapted objects)
                var adaptResult = storage.TryReadString("AdaptedEntityMap");
                if (!adaptResult.Success)
                {
                    return false;
                }

                // There's an asset here, so get it's IStorageObjectWriters
                IEnumerable<IStorageObjectWriter> writers;
                MigrationHelpers.TryGetDataObjectsByType(storage, "MaterialPropertyData", out writers);

                // for each asset writer, look for TSMS
                foreach (var writer in writers)
                {
                    // Do we have anything that match any properties?
                    var pr = writer.TryReadString("object-name");

                    // Only proceed if we've Defined something.
                    if (pr.Success  && pr.ResultObject.StartsWith("Transverse Shear and Membrane Stiffness"))
                    {
                        // This Container has TSMS, so we want to migrate.
                        hasTSMS = true;
                        break;
                    }
                }
                return false;
            }
        }
        #endregion
        // Class data
        private static bool hasTSMS = false;
    }
}
