// Host stand-in: persistence scopes, contexts and the migration of stored projects.
using System;
using System.Collections.Generic;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.Persistence
{
    [Flags] // a set of scopes: the parts combine them with | and test them with &
    public enum PersistenceScope
    {
        ActiveProject = 1, Addin = 1 << 1, All = ~0, Application = 1 << 3, DesignPoint = 1 << 4, Document = 1 << 5, EntityOwned = 1 << 6, File = 1 << 7,
        Full = ~0, Instance = 1 << 9, Local = 1 << 10, Model = 1 << 11, ModelAddin = 1 << 12, Project = 1 << 13, ProjectFile = 1 << 14, Scripting = 1 << 15,
        Shared = 1 << 16, Solution = 1 << 17, SystemOnSave = 1 << 18, User = 1 << 19, WBProject = 1 << 20, Workbench = 1 << 21,
    }

    public partial class PersistenceContext
    {
        public PersistenceContext(IFullContext commandContext, string projectFile)
        {
            CommandContext = commandContext;
            ProjectFile = projectFile;
        }

        public IFullContext CommandContext { get; private set; }
        public string ProjectFile { get; private set; }
        public Project Project { get { return CommandContext.Project; } }

        /// <summary>Gives a loaded container its add-in's key.</summary>
        public void ReKeyContainer(DataContainerReference reference, object key) { Project.ReKeyContainer(reference, key); }
    }

    public partial class XmlStorageVisitorContext
    {
        public XmlStorageVisitorContext(PersistenceContext persistenceContext) { PersistenceContext = persistenceContext; }
        public PersistenceContext PersistenceContext { get; private set; }
    }

    /// <summary>A migration step run over every object of a stored project when it is opened.</summary>
    public abstract partial class MigrationHandlerBase
    {
        protected MigrationHandlerBase(string fullyQualifiedHandlerName, PersistenceScope scope)
        {
            FullyQualifiedHandlerName = fullyQualifiedHandlerName;
            Scope = scope;
        }

        public string FullyQualifiedHandlerName { get; private set; }
        public PersistenceScope Scope { get; private set; }

        /// <summary>Visits one stored object; returns whether it changed it.</summary>
        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context) { return false; }
    }

    public partial class MigrationManager
    {
        private readonly List<MigrationHandlerBase> _handlers = new List<MigrationHandlerBase>();

        public IList<MigrationHandlerBase> Handlers { get { return _handlers; } }

        public void RegisterMigrationHandler(MigrationHandlerBase handler) { handler.MigrationManager = this; _handlers.Add(handler); }

        /// <summary>Runs each handler not yet applied to the stored project over all its objects, and records it as applied.</summary>
        public void Migrate(StorageObject root, XmlStorageVisitorContext context)
        {
            var applied = new HashSet<string>((IEnumerable<string>)root.TryReadStringCollection("applied-migrations").ResultObject ?? new List<string>());
            foreach (var handler in _handlers)
            {
                if (applied.Contains(handler.FullyQualifiedHandlerName)) continue;
                foreach (var storage in root.DescendantsAndSelf()) handler.Visit(storage, context);
                applied.Add(handler.FullyQualifiedHandlerName);
            }
            root.WriteStringCollection("applied-migrations", applied);
        }

        /// <summary>The names of all handlers, which a newly saved project has no need to run.</summary>
        public IEnumerable<string> HandlerNames { get { foreach (var h in _handlers) yield return h.FullyQualifiedHandlerName; } }
    }
}
