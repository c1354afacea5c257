/*
 * Post-migration step for projects saved before persistable model 16.0. For every "TS VistaRTD"
 * container, it moves a parameter bound to the old InletAngle or ExitAngle property onto the user
 * angle property that the stored inlet or exit option selects. The project version and the target
 * model version are turned into integers and compared first, so projects at or above the target
 * are left untouched. Each parameter is disassociated from the old property, then associated again
 * only when the target property has no parameter yet.
 */
using System.Collections.Generic;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Core.Persistence.Queries;
using Melmedex.ParameterManager.Commands;
using Melmedex.ParameterManager.Queries;
using Melmedex.TurboSystem.TSBase.Data;
using static Melmedex.TurboSystem.VistaCommonTools.VistaRTDOptionTypes;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    public class VistaRTD_R16MigrationHandler : MigrationHandlerBase, IPostMigrationStep 
    {
        public VistaRTD_R16MigrationHandler(string name, string description)
            : base(name, description, PersistenceScope.Project)
        {
            // The framework and persistable model versions this handler targets; the model
            // version's major and minor parts also feed the version check in Migrate.
            TargetFrameworkVersion = new System.Version(16, 0, 271, 0);
            TargetPersistableModelVersion = new System.Version(16, 0, 0, 0);
        }

        #region IPostMigrationStep Members

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey )
        {
            // int.Parse throws if the persisted project version string is not an integer, which
            // stops the step.
            int ProjectVersion = int.Parse(GetPersistedProjectVersionCommand.InvokeAndWait(context.Project.FileManager.GetProjectFilePath()));
            // Major and minor are joined as text, not added: 16 and 0 give "160", so only project
            // versions below 160 are migrated.
            int PersistableVersion = int.Parse(string.Format("{0}{1}", this.TargetPersistableModelVersion.Major, this.TargetPersistableModelVersion.Minor));

            //  Go through all of the TurboSetup Vista Containers
            if (ProjectVersion < PersistableVersion)
            {
                // make a copy of list because RTD container changed while looping
                List<DataContainerReference> list = new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS VistaRTD"));
                // For each container, the first data object is taken and cast with 'as' to
                // VistaToolsDataObject; the reads below rely on it being one.
                foreach (DataContainerReference vistaContainerReference in list)
                {
                    // get RTD dataobject from container
                    VistaToolsDataObject vistaDO = Melmedex.Utilities.ListOperations.First<DataObject>((context.Project.GetContainerObject(vistaContainerReference, containerKey) as DataObjectContainer).GetAllDataObjects()) as VistaToolsDataObject;

                    // read values for old properties
                    InletAngleType inletOption;
                    ExitAngleType exitOption;
                    // The old option values are read under the container write lock, before any
                    // parameter is changed.
                    using (context.CommandContext.ContainerWriteLock(vistaContainerReference))
                    {
                        inletOption = (InletAngleType)context.Project.GetProperty(vistaDO.GetDataReference(), "InletOption");
                        exitOption = (ExitAngleType)context.Project.GetProperty(vistaDO.GetDataReference(), "ExitOption");
                    }

                    // disassociate old parameters
                    // inlet angle parameters
                    if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "InletAngle"))
                    {
                        // Only the first parameter bound to InletAngle is moved. If the option is
                        // neither Alpha2 nor Beta2, or the chosen property already has a
                        // parameter, the parameter stays disassociated. Example: with option Beta2
                        // and Beta2User unbound, p ends up bound to Beta2User.
                        DataReference p = GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "InletAngle")[0];
                        DisassociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "InletAngle");

                        if (inletOption == InletAngleType.Alpha2 && !IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "Alpha2User"))
                        {
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "Alpha2User");
                        }
                        else if (inletOption == InletAngleType.Beta2 && !IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "Beta2User"))
                        {
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "Beta2User");
                        }
                    }

                    // exit angle parameters
                    if (IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "ExitAngle"))
                    {
                        // Same handling for ExitAngle: the first parameter moves to Alpha3User or
                        // Beta3User according to exitOption, only when that property has no
                        // parameter yet.
                        DataReference p = GetParametersForEntityPropertyQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "ExitAngle")[0];
                        DisassociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "ExitAngle");

                        if (exitOption == ExitAngleType.Alpha3 && !IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "Alpha3User"))
                        {
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "Alpha3User");
                        }
                        else if (exitOption == ExitAngleType.Beta3 && !IsEntityPropertyParameterizedQuery.InvokeAndWait(context.CommandContext, vistaDO.GetDataReference(), "Beta3User"))
                        {
                            AssociateParameterCommand.InvokeAndWait(context.CommandContext, p, vistaDO.GetDataReference(), "Beta3User");
                        }
                    }
                }
            }
        }

        #endregion
    }
}
