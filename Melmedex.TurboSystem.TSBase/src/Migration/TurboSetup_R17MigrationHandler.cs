/*
 * Brings setup containers saved before model 17.0 up to date. It reads the persisted project
 * version and visits the setup containers only when that version is below the handler's own. For
 * each container, it writes new defaults for tip configuration and tip clearance, then detaches
 * parameters from the setup object's properties. Finally, it zeroes every mass-flow slot beyond
 * each speed's flow count. Property reads and writes each take their own read or write lock, while
 * the parameter queries and commands run outside any lock.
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
using Melmedex.Core.Addins;
using Melmedex.Utilities;
using Melmedex.Utilities.Collections;
using Melmedex.TurboSystem.VistaCommonTools;
using Melmedex.Core.Units;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    public class TurboSetup_R17MigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public TurboSetup_R17MigrationHandler(String name, String description)
            : base(name, description, PersistenceScope.Full)
        {
            TargetFrameworkVersion = new Version(17, 0, 361, 0);
            TargetPersistableModelVersion = new Version(17, 0, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // The persisted version string must parse as an integer, or int.Parse throws and the
            // migration stops.
            int projectVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));

            // Major and minor are concatenated, not added: 17.0 gives "170", so a project whose
            // persisted version parses as 162 is migrated and one at 170 or above is skipped.
            int addInVersion = int.Parse(string.Format("{0}{1}", TargetPersistableModelVersion.Major, TargetPersistableModelVersion.Minor));

            if (projectVersion < addInVersion)
            {
                // Pass in a references collection because the collection returned from the call to GetContainers is unstable as we iterate
                // around the loop.
                foreach (var containerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Setup")))
                {
                    var psTurboSetupContainerObj = ((DataObjectContainer) context.Project.GetContainerObject(containerReference, containerKey));
                    var psTurboSetupData = (VistaToolsDataObject) psTurboSetupContainerObj.GetAllDataObjects().First();

                    //ImpellerType default to RotorWheel
                    using (context.CommandContext.ContainerWriteLock(containerReference))
                    {
                        context.Project.SetProperty(psTurboSetupData.GetDataReference(), "TipConfig", VistaCommonTypes.ImpellerType.RotorWheel);
                        context.Project.SetProperty(psTurboSetupData.GetDataReference(), "UseTipClearance", false);
                    }

                    ReadOnlyDictionary<string, Object> objList;
                    using (context.CommandContext.ContainerReadLock(containerReference))
                    {
                        // The property dictionary is captured under the read lock so the parameter
                        // loop below can walk its keys after the lock is released.
                        objList = context.Project.GetProperties(psTurboSetupData.GetDataReference()); //Enumerates all properties  
                    }

                    foreach (var propertyname in objList.Keys)
                    {
                        // For each property the query reports as parameterized, the parameter at
                        // index 0 of the returned list is disassociated from that property; other
                        // properties are skipped.
                        if (ParameterManager.Queries.IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, psTurboSetupData.GetDataReference(), propertyname) == true)
                        {
                            DataReference paramRef = ParameterManager.Queries.GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, psTurboSetupData.GetDataReference(), propertyname)[0];
                            ParameterManager.Commands.DisassociateParameterCommand.InvokeAndWait(context.CommandContext, paramRef, psTurboSetupData.GetDataReference(), propertyname);
                        }
                    }

                    // nflows holds a flow count for each of ten speed slots; slots at or beyond
                    // R160_NSpeeds stay 0 and their NFlow properties are never read, so with
                    // nspeeds = 3 only R160_NFlow1 to R160_NFlow3 are read.
                    int nspeeds=0;
                    int[] nflows=new int[10];
                    using (context.CommandContext.ContainerReadLock(containerReference))
                    {
                        // The casts require the stored values to be boxed ints; any other type
                        // throws InvalidCastException.
                        nspeeds = (int)context.Project.GetProperty(psTurboSetupData.GetDataReference(),"R160_NSpeeds");
                        for (int i = 0; i < 10; ++i)
                        {
                            if (i < nspeeds)
                            {
                                nflows[i] = (int)context.Project.GetProperty(psTurboSetupData.GetDataReference(), "R160_NFlow" + (i + 1));
                            }
                            else
                            {
                                nflows[i] = 0;
                            }
                        }
                    }

                    // Across the 10 by 10 grid, each slot whose flow index j is at or past
                    // nflows[i] gets 0 kg s^-1; with nflows[0] = 4, Speed1MassFlow5 to
                    // Speed1MassFlow10 are reset, and every slot of an unused speed is reset
                    // because its count is 0.
                    using (context.CommandContext.ContainerWriteLock(containerReference))
                    {
                        for (int i = 0; i < 10; ++i)
                        {
                            for (int j = 0; j < 10; ++j)
                            {
                                if (j >= nflows[i])
                                {
                                    context.Project.SetProperty(psTurboSetupData.GetDataReference(), "Speed" + (i + 1) + "MassFlow" + (j + 1), new Quantity(0.0, "kg s^-1"));
                                }
                            }
                        }
                    }

                }
            }
        }
    }
}
