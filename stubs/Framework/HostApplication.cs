// Host stand-in: the application: it owns the project, the registries and the root context, loads add-ins, and saves and opens projects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Melmedex.Core.Addins;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.Events;
using Melmedex.Core.FileManagement;
using Melmedex.Core.Persistence;
using Melmedex.ProjectSchematic;
using Melmedex.UI;
using Melmedex.UI.Interfaces;

namespace Melmedex.Framework
{
    public partial class HostApplication
    {
        public static HostApplication Current { get; private set; }

        public HostApplication(string projectDirectory)
        {
            Current = this;
            EventManager = new EventManager();
            EventManager.FrameworkInstance = EventManager;
            RootContext = new ExecutionContext(() => Project, EventManager);
            CommandManager = new CommandManager(RootContext);
            RootContext.CommandManager = CommandManager;
            CurrentContext.Root = RootContext;
            NewProject(projectDirectory);
            CommandManager.RegisterAllFromAssembly(typeof(HostApplication).Assembly);
        }

        public Project Project { get; private set; }
        public EventManager EventManager { get; private set; }
        public ExecutionContext RootContext { get; private set; }
        public CommandManager CommandManager { get; private set; }
        public TemplateRepository TemplateRepository { get; } = new TemplateRepository();
        public FileTypeRepository FileTypeRepository { get; } = new FileTypeRepository();
        public MigrationManager MigrationManager { get; } = new MigrationManager();
        public List<AddinBase> Addins { get; } = new List<AddinBase>();
        public GuiDefineContext GuiContext { get; } = new GuiDefineContext();

        public void NewProject(string projectDirectory)
        {
            // the project replaced goes away: its data objects are shut down (they drop their event subscriptions)
            if (Project != null) foreach (var dataObject in DataObjects()) dataObject.ShutdownDataObject();
            Directory.CreateDirectory(projectDirectory);
            Project = new Project(projectDirectory);
            ProjectHolder.Current = Project;
        }

        private List<DataObject> DataObjects()
        {
            return Project.GetContainers().SelectMany(Project.GetContainerObjects).OfType<DataObjectContainer>().SelectMany(c => c.GetAllDataObjects()).ToList();
        }

        /// <summary>Loads an add-in the way the host does: a new instance, Load, then the GUI side's Load.</summary>
        public AddinBase LoadAddin(Type addinType)
        {
            var addin = (AddinBase)Activator.CreateInstance(addinType, true);
            addin.Load(new AddinLoadContext(CommandManager, TemplateRepository, FileTypeRepository, MigrationManager));
            if (addin is IDefineGui gui) gui.Load(GuiContext);
            Addins.Add(addin);
            return addin;
        }

        /// <summary>Invokes a command or query by name; gives back its return value(s).</summary>
        public object Invoke(string name, IDictionary<string, object> arguments)
        {
            return RootContext.Invoke(name, arguments);
        }

        private PersistableAddinBase AddinOfContainerType(string containerType)
        {
            int colon = containerType == null ? -1 : containerType.IndexOf(':');
            if (colon < 0) return null;
            string addinName = containerType.Substring(0, colon);
            return Addins.OfType<PersistableAddinBase>().FirstOrDefault(a => a.GetType().FullName == addinName);
        }

        /// <summary>Saves the project's containers and the add-ins' own data to one file.</summary>
        public void Save(string path)
        {
            HostEvents.Publish("ProjectAboutToSave", "Project", "SaveCommand");
            bool saveAs = Project.FileManager.ProjectFile != Path.GetFullPath(path);
            Project.FileManager.ProjectFile = Path.GetFullPath(path);
            MoveProjectFolder(Path.GetDirectoryName(Project.FileManager.ProjectFile));
            var context = new PersistenceContext(RootContext, path);
            var root = new StorageObject("Project", null);
            root.WriteStringCollection("applied-migrations", MigrationManager.HandlerNames);
            var containers = root.Add("Containers", null);
            // Add-in containers first: saving them may register files in the host's own containers, which come after.
            var saved = new HashSet<DataContainerReference>();
            List<DataContainerReference> pending;
            while ((pending = Project.GetContainers().Where(r => !Project.IsSessionContainer(r) && !saved.Contains(r))
                .OrderBy(r => AddinOfContainerType(Project.GetContainerType(r)) == null).ToList()).Count > 0)
            foreach (var reference in pending)
            {
                saved.Add(reference);
                var storage = containers.Add("Container", reference.Name);
                storage.WriteString("container-type", Project.GetContainerType(reference));
                storage.WriteString("display-name", Project.GetContainerDisplayName(reference) ?? reference.Name);
                var container = Project.GetContainerObjects(reference).OfType<DataObjectContainer>().FirstOrDefault();
                if (container != null) container.Save(storage, context);
            }
            foreach (var addin in Addins.OfType<PersistableAddinBase>())
                addin.Save(WithVersion(root.Add("Addin", addin.GetType().FullName), addin), context, PersistenceScope.Project);
            new XDocument(root.ToXml()).Save(path);
            HostEvents.Publish("ProjectSaved", "Project", "SaveCommand", "IsSaveAs", saveAs);
        }

        /// <summary>Saved into another folder, the project takes its files along there, as the host's Save As does: its design
        /// points' folders, user_files and its registered files below its folder are copied, the registry points at the copies.</summary>
        private void MoveProjectFolder(string directory)
        {
            string from = Project.FileManager.ProjectDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (directory + Path.DirectorySeparatorChar == from) return;
            var registered = FileRegistry.Container(Project, FileManager.FilesContainer).GetDataObjectsByType<FileReference>().Where(f => f.Location != null && f.Location.StartsWith(from)).ToList();
            // listed before any copy: a folder saved into inside the project folder is not copied into itself over and over
            foreach (var file in Directory.GetDirectories(from, "dp*").Append(Path.Combine(from, "user_files")).Where(Directory.Exists)
                .SelectMany(d => Directory.GetFiles(d, "*", SearchOption.AllDirectories)).Concat(registered.Select(f => f.Location)).Where(File.Exists).Distinct().ToList())
            {
                string target = Path.Combine(directory, file.Substring(from.Length));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
            foreach (var file in registered) file.Location = Path.Combine(directory, file.Location.Substring(from.Length));
            Project.FileManager.ProjectDirectory = directory;
        }

        /// <summary>Opens a saved project: runs the migration handlers it has not had, then lets each add-in make and load its containers.</summary>
        public void Open(string path)
        {
            var root = StorageObject.FromXml(XDocument.Load(path).Root);
            HostEvents.Publish("ProjectReplaceRequested", "Project", "OpenCommand");
            foreach (var addin in Addins.OfType<PersistableAddinBase>()) addin.Clear(new PersistenceContext(RootContext, path), PersistenceScope.Project);
            NewProject(Path.GetDirectoryName(Path.GetFullPath(path)));
            Project.FileManager.ProjectFile = Path.GetFullPath(path);
            var context = new PersistenceContext(RootContext, path);
            // a project saved before some handler was written is older: its add-ins also migrate their containers' scopes
            bool older = MigrationManager.HandlerNames.Except((IEnumerable<string>)root.TryReadStringCollection("applied-migrations").ResultObject ?? new string[0]).Any();
            MigrationManager.Migrate(root, new XmlStorageVisitorContext(context));
            // The host's own containers (schematic, files) come first: add-in containers look things up in them as they load.
            foreach (var storage in root.Objects.Where(o => o.Name == "Containers").SelectMany(c => c.Objects).Where(o => o.Name == "Container")
                .OrderBy(o => AddinOfContainerType(o.TryReadString("container-type")) != null))
            {
                string type = storage.TryReadString("container-type");
                var addin = AddinOfContainerType(type);
                var container = addin == null ? new DataObjectContainer(type) : addin.CreateContainer(type);
                var reference = Project.RestoreContainer(container, storage.SubName, storage.TryReadString("display-name"), addin == null ? (object)type : container);
                if (container is DataObjectContainer dataContainer) dataContainer.Load(storage, context);
                if (addin != null) addin.OnContainerLoad(container, reference, context);
            }
            foreach (var dataObject in DataObjects()) dataObject.OnLoad(context);
            foreach (var addin in Addins.OfType<PersistableAddinBase>())
            {
                var storage = root.Objects.FirstOrDefault(o => o.Name == "Addin" && o.SubName == addin.GetType().FullName);
                addin.PersistedVersion = PersistedVersionOf(storage);
                if (storage != null) addin.Load(storage, context, PersistenceScope.Project);
                addin.Migrate(context, PersistenceScope.Project);
                // then once for each other scope the add-in's containers persist in (a design point, a system instance, ...)
                if (older) foreach (var scope in Project.GetContainers().Select(Project.GetContainerType).Where(t => AddinOfContainerType(t) == addin)
                    .Select(addin.GetContainerPersistenceScope).Where(s => s != PersistenceScope.Project).Distinct().ToList())
                    addin.Migrate(context, scope);
            }
            HostEvents.Publish("ProjectReplaced", "Project", "OpenCommand");
        }
    }
}
