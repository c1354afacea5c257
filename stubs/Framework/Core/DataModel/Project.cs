// Host stand-in: the project: its containers (each made by its add-in) and their data objects, addressed by reference.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.FileManagement;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    /// <summary>The project the stand-in application has open.</summary>
    public static class ProjectHolder
    {
        public static Project Current { get; set; }
    }

    public partial class Project : IReadDataModel
    {
        private sealed class Entry
        {
            public DataContainerReference Reference;
            public string Type;
            public string DisplayName;
            public bool IsSession;
            public readonly Dictionary<object, IDataContainer> Objects = new Dictionary<object, IDataContainer>();
        }

        private readonly List<Entry> _containers = new List<Entry>();

        public Project(string directory) { FileManager = new FileManager(directory); }

        public FileManager FileManager { get; private set; }

        private Entry Find(DataContainerReference reference)
        {
            return reference == null ? null : _containers.FirstOrDefault(e => e.Reference == reference);
        }

        private string UniqueName(string name)
        {
            string baseName = string.IsNullOrEmpty(name) ? "SYS" : name;
            string unique = baseName;
            for (int n = 1; _containers.Any(e => e.Reference.Name == unique); n++) unique = baseName + " " + n;
            return unique;
        }

        /// <summary>Adds a container object under a new reference named after the name given.</summary>
        public DataContainerReference AddContainer(IDataContainer container, string name, object key)
        {
            var entry = new Entry { Reference = new DataContainerReference(UniqueName(name)), Type = container.TypeString, DisplayName = name };
            entry.Objects[key ?? container] = container;
            container.ContainerReference = entry.Reference;
            _containers.Add(entry);
            return entry.Reference;
        }

        /// <summary>Puts back a container under the name it was saved with.</summary>
        public DataContainerReference RestoreContainer(IDataContainer container, string referenceName, string displayName, object key)
        {
            var entry = new Entry { Reference = new DataContainerReference(referenceName), Type = container.TypeString, DisplayName = displayName };
            entry.Objects[key ?? container] = container;
            container.ContainerReference = entry.Reference;
            _containers.Add(entry);
            return entry.Reference;
        }

        /// <summary>A container that lives for the session only and is not saved.</summary>
        public DataContainerReference AddSessionContainer(string name, IDataContainer container, string displayName, object key)
        {
            var reference = AddContainer(container, name, key);
            var entry = Find(reference);
            entry.IsSession = true;
            entry.DisplayName = displayName;
            return reference;
        }

        /// <summary>The container the host keeps under a fixed name, made empty when first asked for.</summary>
        public DataContainerReference GetStaticContainer(string id)
        {
            var entry = _containers.FirstOrDefault(e => e.Reference.Name == id);
            if (entry != null) return entry.Reference;
            var container = new DataObjectContainer(id);
            entry = new Entry { Reference = new DataContainerReference(id), Type = id, DisplayName = id };
            entry.Objects[id] = container;
            container.ContainerReference = entry.Reference;
            _containers.Add(entry);
            if (id == Melmedex.ProjectSchematic.Commands.CreateSchematicCommand.StaticID && Melmedex.Framework.HostApplication.Current != null)
                foreach (var template in Melmedex.Framework.HostApplication.Current.TemplateRepository.SystemTemplates) new Melmedex.ProjectSchematic.Data.TemplateEntity(template.Name, container);
            return entry.Reference;
        }

        public bool HasContainer(DataContainerReference reference) { return Find(reference) != null; }

        public void RemoveContainer(DataContainerReference reference) { _containers.RemoveAll(e => e.Reference == reference); }

        public void ReKeyContainer(DataContainerReference reference, object key)
        {
            var entry = Find(reference);
            if (entry == null || entry.Objects.Count == 0) return;
            var container = entry.Objects.Values.First();
            entry.Objects.Clear();
            entry.Objects[key] = container;
        }

        public IDataContainer GetContainerObject(DataContainerReference reference, object key)
        {
            var entry = Find(reference);
            IDataContainer container = null;
            if (entry != null && !entry.Objects.TryGetValue(key, out container) && key is string)
                container = entry.Objects.Values.FirstOrDefault();
            // a container that another add-in's key owns is refused, as the host does
            else if (entry != null && container == null && entry.Objects.Count > 0) throw new ArgumentException("The container is not owned by this key.", "key");
            return container;
        }

        /// <summary>All container objects of a container, whatever their key.</summary>
        public IEnumerable<IDataContainer> GetContainerObjects(DataContainerReference reference)
        {
            var entry = Find(reference);
            return entry == null ? Enumerable.Empty<IDataContainer>() : entry.Objects.Values.ToList();
        }

        public string GetContainerType(DataContainerReference reference)
        {
            var entry = Find(reference);
            return entry == null ? null : entry.Type;
        }

        public string GetContainerDisplayName(DataContainerReference reference)
        {
            var entry = Find(reference);
            return entry == null ? null : entry.DisplayName;
        }

        public bool IsSessionContainer(DataContainerReference reference)
        {
            var entry = Find(reference);
            return entry != null && entry.IsSession;
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> GetContainers() { return _containers.Select(e => e.Reference).ToList().AsReadOnly(); }

        public System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> GetContainersByType(string type)
        {
            return _containers.Where(e => e.Type == type).Select(e => e.Reference).ToList().AsReadOnly();
        }

        private IEnumerable<DataObject> DataObjects(DataContainerReference reference)
        {
            return GetContainerObjects(reference).OfType<DataObjectContainer>().SelectMany(c => c.GetAllDataObjects());
        }

        public IList<DataReference> GetAllDataReferences(DataContainerReference reference)
        {
            return DataObjects(reference).Select(o => o.GetDataReference()).ToList();
        }

        public System.Collections.ObjectModel.ReadOnlyCollection<DataReference> GetDataReferencesByType(DataContainerReference reference, string type)
        {
            // objects of that entity type, or of a type derived from it
            return DataObjects(reference).Where(o => o.TypeString == type || DataObjectContainer.IsOfEntityType(o, type)).Union(GetContainerObjects(reference).OfType<DataObjectContainer>().SelectMany(c => c.GetDataObjectsByType(type)))
                .Select(o => o.GetDataReference()).ToList().AsReadOnly();
        }

        public object TryBind(DataReference reference)
        {
            if (reference == null) return null;
            return GetContainerObjects(reference.Container).OfType<DataObjectContainer>()
                .Select(c => c.GetDataObject(reference)).FirstOrDefault(o => o != null);
        }

        public T TryBind<T>(DataReference reference) where T : class { var bound = TryBind(reference); return bound as T ?? (bound as DataObject)?.GetAdaptedObject() as T; }

        public object Bind(DataReference reference)
        {
            var bound = TryBind(reference);
            if (bound == null) throw new ArgumentException("No data object for the reference " + reference + ".");
            return bound;
        }

        public T Bind<T>(DataReference reference) where T : class
        {
            var bound = TryBind<T>(reference) ?? Bind(reference) as T;
            if (bound == null) throw new InvalidCastException(string.Format("{0} is no {1}.", reference, typeof(T).Name));
            return bound;
        }

        public object GetProperty(DataReference entity, string propertyName)
        {
            return ((DataObject)Bind(entity)).GetProperty(propertyName);
        }

        public void SetProperty(DataReference entity, string propertyName, object value)
        {
            ((DataObject)Bind(entity)).SetProperty(propertyName, value);
        }

        public void SetProperties(DataReference entity, IDictionary<string, object> values)
        {
            ((DataObject)Bind(entity)).SetProperties(values);
        }
    }
}
