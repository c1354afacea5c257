/*
 * Reads the version saved in the project file and, only when it is older than the target model,
 * walks every TS VistaRTD container. Under one write lock it copies the inlet and exit angles into
 * the user angle property that matches each angle option, sets the impeller length default and
 * warns about the Calculate inlet option. After that lock is released it moves any parameter on
 * the old angle properties to the same target properties. Finally, components that were up to date
 * are either refreshed through Update or marked Error, depending on whether the VistaRTD system
 * template exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Queries;
using Melmedex.Core.Commands;
using Melmedex.Core.Messaging;
using Melmedex.ParameterManager.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.Core.Addins;
using Melmedex.Core.Units;
using Melmedex.ProjectSchematic;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation;
using Melmedex.CFX.Foundation.Utils;
using Melmedex.TurboSystem.VistaCommonTools;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    /// <summary>
    /// Post-migration step for model 15.0 for VistaRTD that moves the inlet and exit angles, and
    /// their parameter links, into the new user angle properties.
    /// </summary>
    public class VistaRTD_R15MigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public VistaRTD_R15MigrationHandler (String name, String description)
            : base(name, description, PersistenceScope.Full)
        {
            // Only the Major and Minor parts of the model version feed the project version
            // comparison in Migrate; the framework build number is not used there.
            TargetFrameworkVersion = new Version(15, 0, 111, 0);
            TargetPersistableModelVersion = new Version(15, 0, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // The saved version string must be all digits, since int.Parse throws on any other
            // text.
            int projectVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));

            // Major 15 and minor 0 concatenate to 150, so a project saved as 145 is migrated while
            // one saved as 150 or later is skipped entirely.
            int addInVersion = int.Parse(string.Format("{0}{1}", TargetPersistableModelVersion.Major, TargetPersistableModelVersion.Minor));

            if (projectVersion < addInVersion)
            {
                // Pass in a references collection because the collection returned from the call to GetContainers is unstable as we iterate
                // around the loop.
                foreach (var containerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD")))
                {
                    var psRTDContainerObj = ((DataObjectContainer) context.Project.GetContainerObject(containerReference, containerKey));
                    // First throws if the container is empty, and the cast assumes the first
                    // object is a VistaToolsDataObject.
                    var psRTDData = (VistaToolsDataObject) psRTDContainerObj.GetAllDataObjects().First();

                    // Kept outside the lock because the parameter step below needs the same option
                    // values.
                    VistaRTDOptionTypes.InletAngleType inletType;
                    VistaRTDOptionTypes.ExitAngleType exitType;
                    // All reads and writes of the angle and option properties share this single
                    // lock; the parameter commands further down run only after it is released.
                    using (context.CommandContext.ContainerWriteLock(containerReference))
                    {
                        //Set AlphaUser or Beta as appropriate
                        inletType = (VistaRTDOptionTypes.InletAngleType)context.Project.GetProperty(psRTDData.GetDataReference(), "InletOption");
                        // The angle is read as a Quantity and copied as is, so the new property
                        // receives the same value and unit.
                        Quantity inletAngle = (Quantity)context.Project.GetProperty(psRTDData.GetDataReference(), "InletAngle");
                        // Swirl angles go to Alpha and relative angles to Beta; any other option
                        // leaves no copy of the angle.
                        if (inletType == VistaRTDOptionTypes.InletAngleType.Swirl)
                        {
                            context.Project.SetProperty(psRTDData.GetDataReference(), "Alpha2User", inletAngle);
                        }
                        else if (inletType == VistaRTDOptionTypes.InletAngleType.Relative)
                        {
                            context.Project.SetProperty(psRTDData.GetDataReference(), "Beta2User", inletAngle);
                        }

                        // The exit side mirrors the inlet side, with index 3 in the target names
                        // instead of 2.
                        exitType = (VistaRTDOptionTypes.ExitAngleType)context.Project.GetProperty(psRTDData.GetDataReference(), "ExitOption");
                        Quantity exitAngle = (Quantity)context.Project.GetProperty(psRTDData.GetDataReference(), "ExitAngle");
                        if (exitType == VistaRTDOptionTypes.ExitAngleType.Swirl)
                        {
                            context.Project.SetProperty(psRTDData.GetDataReference(), "Alpha3User", exitAngle);
                        }
                        else if (exitType == VistaRTDOptionTypes.ExitAngleType.Relative)
                        {
                            context.Project.SetProperty(psRTDData.GetDataReference(), "Beta3User", exitAngle);
                        }

                        //ImpellerLengthType default to SpecifyInletShroudDiameter
                        context.Project.SetProperty(psRTDData.GetDataReference(), "ImpellerLengthOption", VistaCommonTypes.ImpellerLengthType.SpecifyInletShroudDiameter);

                        // Re-reads InletOption, which holds the same value as inletType.
                        if ((VistaRTDOptionTypes.InletAngleType)context.Project.GetProperty(psRTDData.GetDataReference(), "InletOption") == VistaRTDOptionTypes.InletAngleType.Calculate)
                        {
                            // The warning is shown once for each container using the Calculate
                            // option, and migration of that container continues afterwards.
                            ErrorMessage.showMessage(context.CommandContext, MessageType.Warning, "VistaRTD", "VistaRTD: The option to calculate the inlet angle from the nozzle geometry is obsolete and will not be available in future releases.\nThe 'Calculate from Nozzle Area' option may be accessed in this release by enabling the Beta Options available in Tools -> Options -> Appearance", "");
                        }

                    }

                    //Disassociate and re-associate parameters
                    if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, psRTDData.GetDataReference(), "InletAngle"))
                    {
                        // Only the first parameter on InletAngle is moved; any further parameters
                        // stay associated with the old property.
                        DataReference paramRef = GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, psRTDData.GetDataReference(), "InletAngle")[0];
                        // Detaching before re-attaching means that afterwards the parameter drives
                        // only the new user angle and no longer the old InletAngle.
                        DisassociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "InletAngle");
                        // For options other than Swirl or Relative the parameter is removed and
                        // not reattached to anything.
                        if (inletType == VistaRTDOptionTypes.InletAngleType.Swirl)
                        {
                            // Uses the inletType captured under the lock, so the parameter follows
                            // the same property that received the copied value.
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "Alpha2User");
                        }
                        else if (inletType == VistaRTDOptionTypes.InletAngleType.Relative)
                        {
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "Beta2User");
                        }
                    }

                    if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, psRTDData.GetDataReference(), "ExitAngle"))
                    {
                        // As on the inlet side, only the first ExitAngle parameter is moved.
                        DataReference paramRef = GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, psRTDData.GetDataReference(), "ExitAngle")[0];
                        DisassociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "ExitAngle");
                        if (exitType == VistaRTDOptionTypes.ExitAngleType.Swirl)
                        {
                            // Swirl exit parameters go to Alpha3User, matching where exitAngle was
                            // copied.
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "Alpha3User");
                        }
                        else if (exitType == VistaRTDOptionTypes.ExitAngleType.Relative)
                        {
                            // Relative exit parameters go to Beta3User, matching the copied value.
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psRTDData.GetDataReference(), "Beta3User");
                        }
                    }

                    State state;
                    using (context.CommandContext.ContainerReadLock(containerReference))
                    {
                        // State is read after the angle and parameter changes, so it reflects any
                        // state those changes caused.
                        state = (State)context.Project.GetProperty(psRTDData.GetDataReference(), "State");
                    }

                    // Only components that were up to date are refreshed or flagged; others keep
                    // their state.
                    if ((State)state == State.UpToDate)
                    {
                        //Only update systemtemplate UpToDate states
                        if (FoundationAddin.GetSystemTemplateByName(context.CommandContext, "VistaRTD") != null)
                        {
                            // With the system template present, Update is called outside any lock
                            // held by this method.
                            psRTDData.Update(context.CommandContext);
                        }
                        else
                        {
                            using (context.CommandContext.ContainerWriteLock(containerReference))
                            {
                                // Without the VistaRTD system template the component cannot be
                                // refreshed here, so it is marked Error instead of staying up to
                                // date.
                                context.Project.SetProperty(psRTDData.GetDataReference(), "State", State.Error);
                            }

                            // The signal is sent after the write lock is disposed, so listeners
                            // read the Error state without contending for the lock.
                            psRTDData.Container.SignalUpdated();
                        }
                    }

                }
            }
        }
    }
}
