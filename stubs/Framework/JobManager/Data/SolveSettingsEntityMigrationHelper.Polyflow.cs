// Host stand-in: members part 003 calls.
using System;
using System.Collections.Generic;
using Melmedex.Core.Addins;
using Melmedex.Core.Persistence;
using Melmedex.Core.Persistence.Migration;

namespace Melmedex.JobManager.Data
{
    public static partial class SolveSettingsEntityMigrationHelper
    {
        /// <summary>Projects saved before the version lose the solve manager and queue of the solve settings entity.</summary>
        public static void RegisterMigrationHandlerToRemoveSolveManagerAndQueue(AddinLoadContext context, string handlerName, string entityType, PersistenceScope scope, IEnumerable<string> containerTypes, Version persistableModelVersion)
        {
            Register(context, handlerName, entityType, scope, persistableModelVersion, "SolveManager", "Queue");
        }

        /// <summary>Projects saved before the version lose the portal settings of the solve settings entity.</summary>
        public static void RegisterMigrationHandlerToRemovePortalSupport(AddinLoadContext context, string handlerName, string entityType, PersistenceScope scope, IEnumerable<string> containerTypes, Version persistableModelVersion)
        {
            Register(context, handlerName, entityType, scope, persistableModelVersion, "UsePortal", "PortalUrl");
        }

        static void Register(AddinLoadContext context, string handlerName, string entityType, PersistenceScope scope, Version persistableModelVersion, params string[] properties)
        {
            context.MigrationManager.RegisterMigrationHandler(new EntityPropertiesRemovalMigrationHandler(handlerName, scope, entityType, properties) { TargetPersistableModelVersion = persistableModelVersion });
        }
    }
}
