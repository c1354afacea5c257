// Host stand-in: members part 001 calls.
using System;

namespace Melmedex.Core.Persistence
{
    public abstract partial class MigrationHandlerBase
    {
        protected MigrationHandlerBase(string fullyQualifiedHandlerName, string description, PersistenceScope scope) : this(fullyQualifiedHandlerName, scope) { Description = description; }

        public string Description { get; set; }

        /// <summary>The framework version from which on the handler is needed.</summary>
        public Version TargetFrameworkVersion { get; set; }

        /// <summary>The add-in's persisted model version from which on the handler is needed.</summary>
        public Version TargetPersistableModelVersion { get; set; }

        /// <summary>The manager the handler is registered with.</summary>
        public MigrationManager MigrationManager { get; set; }
    }
}
