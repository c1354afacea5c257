using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using System;
using Melmedex.Addins.Infrastructure.Migration;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Polyflow.Migration
{

    public class PolyflowMeshReadingModeMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {

        public PolyflowMeshReadingModeMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }
        /// <summary>
        /// Copies the current reading mode into OldMeshReadingMode for every setup, with no version
        /// check, so it runs on every migration.
        /// </summary>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, ContainerKey containerKey)
        {
            foreach (var containerReference in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup"))
            {
                var container = (DataObjectContainer)context.Project.GetContainerObject(containerReference, Addin.polyflowDatContainerKey);
                // Setups without a mesh object are skipped.
                var mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(containerReference, context.CommandContext);
                if (mesh != null)
                {
                    mesh.OldMeshReadingMode = mesh.MeshReadingMode;
                }
            }
        }
    }
}
