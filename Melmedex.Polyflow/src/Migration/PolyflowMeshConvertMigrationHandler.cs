/*
 * Runs as a post-migration step on older projects and switches each Polyflow setup's mesh to the
 * Convert reading mode. Migrate checks the add-in's persisted version once, then walks every
 * PolyflowSetup container and updates its mesh object where one is found.
 */
using Melmedex.Addins.Infrastructure.Interfaces;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Persistence;
using Melmedex.Core.Addins;
using Melmedex.Addins.Infrastructure.Migration;
using System;
using Melmedex.Core.DataModel.DataObjects;

namespace Melmedex.Polyflow.Migration
{
    public class PolyflowMeshConvertMigrationHandler : AddinMigrationHandlerBase, IPostMigrationStep
    {
        public PolyflowMeshConvertMigrationHandler(string fullyQualifiedHandlerName, PersistenceScope scope, string targetContainerType, Version targetFrameworkVersion, Version targetPersistableModelVersion) 
            : base(fullyQualifiedHandlerName, scope, targetContainerType, targetFrameworkVersion, targetPersistableModelVersion)
        {
        }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase addin, ContainerKey containerKey)
        {
            var addinVersionForConversionMeshoption = new Version(16, 0, 1, 0);
            if (addin.PersistedVersion >= addinVersionForConversionMeshoption)
                return;

            foreach (var containerReference in context.Project.GetContainersByType("Melmedex.Polyflow.Addin:PolyflowSetup"))
            {
                var container = (DataObjectContainer)context.Project.GetContainerObject(containerReference, Addin.polyflowDatContainerKey);

                var mesh = (PolyflowMesh)Utilities.GetPolyflowMshObject(containerReference, context.CommandContext);
                // A setup with no mesh object is left unchanged.
                if (mesh != null)
                {
                    mesh.MeshReadingMode = PolyflowMesh.eMeshReading.Convert;
                }
            }
        }
    }
}
