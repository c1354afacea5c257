// Host stand-in: data objects and their containers; properties are read and written by name through reflection.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;
using Melmedex.Core.DataSpecs;
using Melmedex.Core.Persistence;

namespace Melmedex.Core.DataModel.DataObjects
{
    public abstract partial class DataObject
    {
        protected DataObject() { }
        protected DataObject(DataObjectContainer container) : this(null, container) { }
        protected DataObject(string name, DataObjectContainer container)
        {
            Name = name;
            if (container != null) container.AddDataObject(this);
        }

        public DataObjectContainer Container { get; set; }
        public string Name { get; internal set; }
        public string TypeString { get { return (this as DynamicDataObject)?.Spec?.TypeName ?? DataEntityAttribute.GetTypeName(GetType()); } }

        public DataReference GetDataReference()
        {
            return new DataReference(Container == null ? null : Container.ContainerReference, TypeString, Name);
        }

        /// <summary>The field or property of that name, the most derived first.</summary>
        internal static MemberInfo FindMember(Type type, string name)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(object); t = t.BaseType)
            {
                var property = t.GetProperty(name, flags);
                if (property != null && property.GetIndexParameters().Length == 0) return property;
                var field = t.GetField(name, flags);
                if (field != null) return field;
            }
            return null;
        }

        public virtual object GetProperty(string name)
        {
            var member = FindMember(GetType(), name);
            if (member == null) throw new ArgumentException(string.Format("{0} has no property '{1}'.", TypeString, name));
            return CommandManager.GetValue(member, this);
        }

        public virtual void SetProperty(string name, object value)
        {
            var member = FindMember(GetType(), name);
            if (member == null) throw new ArgumentException(string.Format("{0} has no property '{1}'.", TypeString, name));
            if (member is PropertyInfo p && !p.CanWrite) throw new ArgumentException(string.Format("{0}.{1} is read-only.", TypeString, name));
            CommandManager.SetValue(member, this, ValueConverter.Convert(value, CommandManager.MemberType(member)));
        }

        public void SetProperties(IDictionary<string, object> values)
        {
            foreach (var pair in values) SetProperty(pair.Key, pair.Value);
        }

        /// <summary>The [Spec] members of the object.</summary>
        public IEnumerable<MemberInfo> GetSpecMembers()
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            return GetType().GetFields(flags).Cast<MemberInfo>().Concat(GetType().GetProperties(flags))
                .Where(m => m.IsDefined(typeof(SpecAttribute), true));
        }

        public virtual void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) { }
        public virtual void ProcessAugmentedPersistedData(Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) { }
    }

    public partial class DataObjectContainer : IDataContainer
    {
        private readonly List<DataObject> _objects = new List<DataObject>();

        public DataObjectContainer() { }
        public DataObjectContainer(string typeString) { TypeString = typeString; }
        public DataObjectContainer(Assembly assembly) { Assembly = assembly; }
        public DataObjectContainer(Assembly assembly, string typeString) { Assembly = assembly; TypeString = typeString; }

        public Assembly Assembly { get; private set; }
        public string TypeString { get; set; }
        public DataContainerReference ContainerReference { get; set; }

        public void AddDataObject(DataObject dataObject)
        {
            dataObject.Container = this;
            lock (_objects)
            {
                if (string.IsNullOrEmpty(dataObject.Name) || _objects.Any(o => o.TypeString == dataObject.TypeString && o.Name == dataObject.Name))
                {
                    string baseName = string.IsNullOrEmpty(dataObject.Name) ? dataObject.TypeString : dataObject.Name;
                    int n = 0;
                    string name;
                    do { name = n == 0 && !string.IsNullOrEmpty(dataObject.Name) ? baseName : baseName + " " + (n + 1); n++; }
                    while (_objects.Any(o => o.TypeString == dataObject.TypeString && o.Name == name));
                    dataObject.Name = name;
                }
                _objects.Add(dataObject);
            }
            OnEntityCreated(dataObject);
        }

        public DataObject[] GetAllDataObjects() { lock (_objects) return _objects.ToArray(); }

        public ReadOnlyCollection<T> GetDataObjectsByType<T>() { lock (_objects) return _objects.OfType<T>().ToList().AsReadOnly(); }

        public ReadOnlyCollection<DataObject> GetDataObjectsByType(string type) { lock (_objects) return _objects.Where(o => IsOfEntityType(o, type)).ToList().AsReadOnly(); }

        public DataObject GetDataObject(DataIdentifier identifier)
        {
            lock (_objects) return _objects.FirstOrDefault(o => o.TypeString == identifier.Type && o.Name == identifier.Name);
        }

        public DataObject GetDataObject(DataReference reference) { return reference == null ? null : GetDataObject(reference.DataIdentifier); }

        public T GetDataObject<T>(DataIdentifier identifier) where T : class { return GetDataObject(identifier) as T; }

        public T GetDataObject<T>(DataReference reference) where T : class { return GetDataObject(reference) as T; }

        public void DeleteDataObject(DataObject dataObject) { lock (_objects) _objects.Remove(dataObject); }

        public void DeleteDataObject(DataReference reference) { DeleteDataObject(GetDataObject(reference)); }

        /// <summary>Writes each data object under an "Object" sub-object: its persistent [Spec] values as the script-syntax "member-data" text.</summary>
        public virtual void Save(IStorageObjectWriter storage, PersistenceContext context)
        {
            foreach (var dataObject in GetAllDataObjects().Where(o => o.IsPersistentObject))
            {
                var objectStorage = storage.ReadSubObjectForWrites("Object", dataObject.GetDataReference().DataIdentifier.ToString());
                objectStorage.WriteString("class-type", dataObject.GetType().AssemblyQualifiedName);
                objectStorage.WriteString("object-name", dataObject.Name);
                var members = new System.Collections.Specialized.OrderedDictionary();
                foreach (var member in dataObject.GetSpecMembers())
                {
                    var spec = member.GetCustomAttribute<SpecAttribute>(true);
                    if (!spec.IsPersistent || member is PropertyInfo p && !p.CanWrite) continue;
                    string text;
                    var value = CommandManager.GetValue(member, dataObject);
                    if (ValueText.TryWrite(value, out text))
                        members[member.Name] = value.GetType().IsPrimitive ? value : text;
                }
                objectStorage.WriteString("member-data", ScriptSyntaxHelper.ConvertDictionaryToString(members));
            }
        }

        /// <summary>Re-creates the data objects that Save wrote.</summary>
        public virtual void Load(IStorageObjectReader storage, PersistenceContext context)
        {
            foreach (var objectStorage in storage.Objects.Where(o => o.Name == "Object"))
            {
                var type = Type.GetType(objectStorage.ReadString("class-type"), false);
                if (type == null) continue;
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                var dataObject = (DataObject)(type.GetConstructor(all, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(type, true)
                    : type.GetConstructors(all).Any(c => c.GetParameters().Length == 2 && c.GetParameters()[0].ParameterType == typeof(string))
                        ? CreateForLoad(type, objectStorage.ReadString("object-name"))
                        : System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type));
                dataObject.Name = objectStorage.ReadString("object-name");
                dataObject.Container = this;
                lock (_objects) _objects.Add(dataObject);
                string memberData = objectStorage.TryReadString("member-data");
                var members = string.IsNullOrEmpty(memberData) ? new System.Collections.Specialized.OrderedDictionary() : ScriptSyntaxHelper.ConvertStringToDictionary(memberData);
                foreach (var member in dataObject.GetSpecMembers())
                    if (members.Contains(member.Name) && !(member is PropertyInfo p && !p.CanWrite))
                        CommandManager.SetValue(member, dataObject, ValueText.Read((string)members[member.Name], CommandManager.MemberType(member)));
            }
        }
    }
}
