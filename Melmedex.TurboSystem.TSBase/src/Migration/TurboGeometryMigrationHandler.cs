/*
 * Migrates stored data by visiting storage objects. Each Container whose container-type matches
 * the TS Geometry type gets a new NDFGeometryProvider data object named Blade Design Provider. All
 * other nodes except Containers go to the base handler.
 */
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;
using Melmedex.TurboSystem.TSBase.Data;
using Melmedex.Utilities;

namespace Melmedex.TurboSystem.TSBase.Migration
{
    public class TurboGeometryMigrationHandler : MigrationHandlerBase
    {
        public TurboGeometryMigrationHandler(string name, PersistenceScope scope)
            : base(name, scope)
        {
        }

        public override bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context)
        {
            if (storage.Name == "Containers")
            {
                // The Containers node is left unchanged and returns true instead of deferring to
                // the base handler.
                return true;
            }

            if (storage.Name == "Container")
            {
                MethodResult<string> containerTypeName = storage.TryReadString("container-type");
                // A failed read, such as a missing container-type, is treated like a non-matching
                // type and adds nothing.
                if (containerTypeName.Success && containerTypeName.ResultObject == "Melmedex.TurboSystem.TSBase.TSBaseAddin:TS Geometry")
                {
                    MigrationHelper.AddNewDataObject(typeof(NDFGeometryProvider), "Blade Design Provider", storage);
                }
                // Every Container returns false, whether or not a provider was added.
                return false;
            }

            return base.Visit(storage, context);
        }
    }
}
