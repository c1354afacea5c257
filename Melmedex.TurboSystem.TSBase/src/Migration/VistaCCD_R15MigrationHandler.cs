/*
 * Migrates VistaCCD and VistaCCM containers from projects saved before model 15.0, using the same
 * concatenated integer version check as the R17 handler. Each CCD container has its impeller
 * length option reset, gets a warning if its geometry style is parametric, and switches viscosity
 * option when the old cold-gas entry was chosen. Then, for CCD and CCM containers alike, an
 * up-to-date object is either updated, if its named system template is found, or set to Error with
 * its container signalled. The CCD loop finishes over all containers before the CCM loop starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence.Queries;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using Melmedex.Core.Messaging;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation;
using Melmedex.TurboSystem.VistaCommonTools;
using static Melmedex.TurboSystem.TSBase.Data.VistaCCDBladeDesign;
using Melmedex.CFX.Foundation.Utils;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    public class VistaCCD_R15MigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public VistaCCD_R15MigrationHandler(String name, String description)
            : base(name, description, PersistenceScope.Full)
        {
            TargetFrameworkVersion = new Version(15, 0, 111, 0);
            TargetPersistableModelVersion = new Version(15, 0, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // int.Parse throws if the persisted version is not a plain integer, which stops the
            // migration.
            int projectVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));

            // Major 15 and minor 0 concatenate to "150"; a project whose persisted version parses
            // below 150 runs both loops, otherwise neither runs.
            int addInVersion = int.Parse(string.Format("{0}{1}", TargetPersistableModelVersion.Major, TargetPersistableModelVersion.Minor));

            if (projectVersion < addInVersion)
            {
                // Pass in a references collection because the collection returned from the call to GetContainers is unstable as we iterate
                // around the loop.
                foreach (var containerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCD")))
                {
                    var psCCDContainerObj = ((DataObjectContainer) context.Project.GetContainerObject(containerReference, containerKey));
                    // The container's first data object is taken as the CCD data; First() throws
                    // on an empty container and the cast fails for any other type.
                    var psCCDData = (VistaToolsDataObject) psCCDContainerObj.GetAllDataObjects().First();

                    //ImpellerLengthType default to SpecifyInletShroudDiameter
                    using (context.CommandContext.ContainerWriteLock(containerReference))
                    {
                        // The option is overwritten for every CCD container in a migrated project,
                        // whatever its earlier value.
                        context.Project.SetProperty(psCCDData.GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.SpecifyInletShroudDiameter);

                        // The warning only informs the user; the geometry style itself is left
                        // unchanged.
                        if ((GeometryStyleType)context.Project.GetProperty(psCCDData.GetDataReference(), "GeometryStyle") == GeometryStyleType.Parametric)
                        {
                            ErrorMessage.showMessage(context.CommandContext, MessageType.Warning, "VistaCCD", "VistaCCD: The parametric geometry export style is obsolete and will not be available in future releases.\nThe Geometry Export Style may be accessed in this release by enabling the Beta Options available in Tools -> Options -> Appearance", "");
                        }

                        // The old R145 property is only read; when it selected an entered cold-gas
                        // viscosity, the current option becomes Sutherland, and otherwise it keeps
                        // its stored value.
                        if ((VistaCCDOptionTypes.NuUserType)context.Project.GetProperty(psCCDData.GetDataReference(), "ViscosityOptionR145") == VistaCCDOptionTypes.NuUserType.EnterColdGasViscosity)
                        {
                            context.Project.SetProperty(psCCDData.GetDataReference(), "ViscosityOption", GasPropsTypes.ViscosityType.Sutherland);
                        }
                    }

                    State state;
                    using (context.CommandContext.ContainerReadLock(containerReference))
                    {
                        // State is read under its own read lock, taken after the write lock above
                        // has been released.
                        state = (State)context.Project.GetProperty(psCCDData.GetDataReference(), "State");
                    }

                    // Objects in any other state are left as they are.
                    if ((State)state == State.UpToDate)
                    {
                        //Only update systemtemplate UpToDate states
                        //Possibilities for non-fresh project systemtemplates include:
                        //Both CCM and CCD are present and CCD is UpToDate. NeedsUpdate because CCM is NeedsUpdate.
                        if (FoundationAddin.GetSystemTemplateByName(context.CommandContext, "VistaCCD") != null)
                        {
                            psCCDData.Update(context.CommandContext);
                        }
                        else
                        {
                            using (context.CommandContext.ContainerWriteLock(containerReference))
                            {
                                context.Project.SetProperty(psCCDData.GetDataReference(), "State", State.Error);
                            }

                            // The Error state is stored under the write lock, and the container is
                            // signalled only after that lock has been disposed.
                            psCCDData.Container.SignalUpdated();
                        }
                    }

                }

                // Pass in a references collection because the collection returned from the call to GetContainers is unstable as we iterate
                // around the loop.
                foreach (var containerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaCCM")))
                {
                    // CCM containers get the same state handling as CCD containers but check the
                    // template named for CCD with CCM; none of the CCD property defaults or
                    // warnings apply to them.
                    var psCCMContainerObj = ((DataObjectContainer)context.Project.GetContainerObject(containerReference, containerKey));
                    var psCCMData = (VistaToolsDataObject)psCCMContainerObj.GetAllDataObjects().First();

                    State state;
                    using (context.CommandContext.ContainerReadLock(containerReference))
                    {
                        state = (State) context.Project.GetProperty(psCCMData.GetDataReference(), "State");
                    }

                    if ((State)state == State.UpToDate)
                    {
                        //Only update systemtemplate UpToDate states
                        //Possibilities for non-fresh project systemtemplates include:
                        //Both CCM and CCD are present and CCM is UpToDate. NeedsUpdate because CCD must be updated.
                        if (FoundationAddin.GetSystemTemplateByName(context.CommandContext, "VistaCCD (with CCM)") != null)
                        {
                            psCCMData.Update(context.CommandContext);
                        }
                        else
                        {
                            using (context.CommandContext.ContainerWriteLock(containerReference))
                            {
                                context.Project.SetProperty(psCCMData.GetDataReference(), "State", State.Error);
                            }

                            psCCMData.Container.SignalUpdated();
                        }
                    }

                }
            }
        }
    }
}
