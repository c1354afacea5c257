using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using System;
using Melmedex.ProjectSchematic;
using Melmedex.Addins.Infrastructure.Migration;

namespace Melmedex.Polyflow.Migration
{
    public class PolyflowMeshStateMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        public PolyflowMeshStateMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion)
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }
        /// <summary>
        /// Marks a mesh up to date only when its mesh file still matches the SHA-1 hash stored with
        /// it; on a mismatch the state is left unchanged.
        /// </summary>
        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            foreach (var container in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup"))
            {
                var mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(container, context.CommandContext);
                // A setup without a mesh object is skipped instead of stopping the loop.
                if (mesh == null)
                    continue;
                if (Utilities.compareFileAgainstSHA1HashCode(mesh.getMshFileName(context.CommandContext), mesh.OldMshHashCode))
                    mesh.State = State.UpToDate;
            }
        }
    }
}
