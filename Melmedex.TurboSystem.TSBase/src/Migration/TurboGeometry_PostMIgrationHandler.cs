/*
 * Asks every geometry container in the project to rebuild its providers. For each container of the
 * geometry type, it takes the first data object, casts it to TurboGeometry and calls
 * PopulateProviders with the command context. The handler targets framework 16.0.31 and
 * persistable model 16.0 with full scope. It performs no project-version check, so it acts on
 * every geometry container it finds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.Persistence.Migration;
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    public class TurboGeometry_PostMigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public TurboGeometry_PostMigrationHandler(String name, String description)
            : base(name, description, PersistenceScope.Full)
        {
            TargetFrameworkVersion = new Version(16, 0, 31, 0);
            TargetPersistableModelVersion = new Version(16, 0, 0, 0);
        }

        void IPostMigrationStep.Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Pass in a references collection because the collection returned from the call to GetContainers is unstable as we iterate
            // around the loop.
            foreach (var containerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry")))
            {
                var container = (DataObjectContainer)context.Project.GetContainerObject(containerReference, containerKey);
                // The geometry is expected to be the container's first data object; an empty
                // container makes First() throw.
                var pGeometry = (TurboGeometry)container.GetAllDataObjects().First();

                pGeometry.PopulateProviders(context.CommandContext);
            }
        }
    }
}
