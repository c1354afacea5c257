// Host stand-in: members part 002 calls.
using System;

namespace Melmedex.Core.Persistence
{
    public abstract partial class MigrationHandlerBase
    {
        protected MigrationHandlerBase(string fullyQualifiedHandlerName) : this(fullyQualifiedHandlerName, PersistenceScope.Project) { }

        /// <summary>The add-in model version the handler migrates to; it runs on files stored with an older one.</summary>
        public Version TargetPersistableModelVersion { get; set; }
        public Version TargetFrameworkVersion { get; set; }
        public PersistenceScope PersistenceScope { get { return Scope; } set { Scope = value; } }
        public string Description { get; set; }
        public MigrationManager MigrationManager { get; set; }
    }
}
