/*
 * Strips external-file registrations for hub, shroud, blade and CAD geometry from mesh containers
 * whose mesh data has a geometry link. For each container of the mesh type, it takes the first
 * mesh-properties object and collects the matching entries from its external file map. It then
 * removes those keys from the map, and disposes and deletes the external-path objects they pointed
 * at. The constructor targets framework 18.2.40 and persistable model 18.2 with full persistence
 * scope.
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
using Melmedex.Core.Addins;
using Melmedex.Utilities;
using Melmedex.CFX.Foundation.Data;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    class RegisteredFilesMigrationHandler : MigrationHandlerBase, IPostMigrationStep
    {
        public RegisteredFilesMigrationHandler(string name, string description)
            : base(name, description, PersistenceScope.Full)
        {
            TargetFrameworkVersion = new Version(18, 2, 40, 0);
            TargetPersistableModelVersion = new Version(18, 2, 0, 0);
        }

        public void Migrate(PersistenceContext context, PersistenceScope scope, PersistableAddinBase persistableAddin, ContainerKey containerKey)
        {
            // Like the other handlers, this iterates a copy of the container collection; it never
            // checks the saved project version.
            foreach (DataContainerReference dataContainerReference in new List<DataContainerReference>(context.Project.GetContainersByType("Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Mesh")))
            {
                var dataObjectContainer = (DataObjectContainer)context.Project.GetContainerObject(dataContainerReference, containerKey);

                // First() throws if the container holds no object of this type, and the cast
                // requires that first object to be a TurboMesh.
                var turboMesh = (TurboMesh)dataObjectContainer.GetDataObjectsByType("TurboMeshProperties").First();

                // Meshes without a geometry link keep all their external file entries.
                if (turboMesh.GetGeometryLink() != null)
                {
                    // Matches are gathered in one pass and removed in later passes, so the map is
                    // not changed while it is being enumerated.
                    List<String> keysToRemove = new List<String>();
                    List<DataReference> referencesToDelete = new List<DataReference>();

                    foreach(var item in turboMesh.ExternalFileMap)
                    {
                        // A key qualifies if it contains any of the four paths anywhere,
                        // case-sensitively; for example, a key ending in "GEOMETRY/BLADE SET/BLADE
                        // 2" passes the third test.
                        if( ( item.Key.IndexOf("GEOMETRY/HUB")>=0) ||
                            (item.Key.IndexOf("GEOMETRY/SHROUD") >= 0) ||
                            (item.Key.IndexOf("GEOMETRY/BLADE SET/BLADE") >= 0) ||
                            (item.Key.IndexOf("GEOMETRY/CAD") >= 0) )
                        {
                            keysToRemove.Add(item.Key);
                            referencesToDelete.Add(item.Value);
                        }
                    }

                    // Keys are removed from the map before their objects are deleted, so when the
                    // loop ends no map entry refers to a deleted object.
                    foreach( String key in keysToRemove)
                    {
                        turboMesh.ExternalFileMap.Remove(key);
                    }

                    foreach( DataReference dataReference in referencesToDelete)
                    {
                        // The reference is looked up again in the same container the mesh came
                        // from, and the result is expected to be an external-path object.
                        var externalFileDataObject = dataObjectContainer.GetDataObject(dataReference) as ExternalPathDataObject;
                        externalFileDataObject.Dispose();
                        dataObjectContainer.DeleteDataObject(externalFileDataObject);
                    }

                }

            }
        }
    }
}
