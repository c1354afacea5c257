// Host stand-in: the references by which the host addresses containers and data objects.
using System;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel
{
    /// <summary>Container name, entity type and entity name of a data object.</summary>
    [Serializable]
    public partial class DataIdentifier
    {
        public DataIdentifier(string container, string type, string name) { Container = container; Type = type; Name = name; }
        public string Container { get; private set; }
        public string Type { get; private set; }
        public string Name { get; private set; }
        public override bool Equals(object obj) { return obj is DataIdentifier o && o.Container == Container && o.Type == Type && o.Name == Name; }
        public override int GetHashCode() { return (Container + "/" + Type + "/" + Name).GetHashCode(); }
        public override string ToString() { return Container + "/" + Type + ":" + Name; }
    }

    [Serializable]
    public partial class DataReference
    {
        public DataReference(DataContainerReference container, string type, string name)
        {
            Container = container;
            DataIdentifier = new DataIdentifier(container == null ? null : container.Name, type, name);
        }
        public DataReference(DataIdentifier identifier) : this(new DataContainerReference(identifier.Container), identifier.Type, identifier.Name) { }
        public DataContainerReference Container { get; private set; }
        public DataIdentifier DataIdentifier { get; private set; }
        public string Type { get { return DataIdentifier.Type; } }
        public string Name { get { return DataIdentifier.Name; } }
        public bool IsAlive { get { var p = ProjectHolder.Current; return p != null && p.TryBind(this) != null; } }
        public override bool Equals(object obj) { return obj is DataReference o && o.DataIdentifier.Equals(DataIdentifier); }
        public override int GetHashCode() { return DataIdentifier.GetHashCode(); }
        public override string ToString() { return "/" + DataIdentifier.Container + "/" + Type + ":" + Name; }

        /// <summary>Reads the form ToString writes.</summary>
        public static DataReference Parse(string text)
        {
            var parts = text.TrimStart('/').Split(new[] { '/' }, 2);
            var typeName = parts[1].Split(new[] { ':' }, 2);
            return new DataReference(new DataContainerReference(parts[0]), typeName[0], typeName[1]);
        }
        public static bool operator ==(DataReference a, DataReference b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(DataReference a, DataReference b) { return !(a == b); }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, Inherited = false)]
    public partial class DataEntityAttribute : Attribute
    {
        public DataEntityAttribute() { }
        public DataEntityAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public Melmedex.Core.DataSpecs.ExposureLevel Exposure { get; set; }
        public Melmedex.Core.DataSpecs.SpecUsage Usage { get; set; }
        public bool IsGlobal { get; set; }
        public bool IsPersistent { get; set; } = true;
        public string DeprecatedAlias { get; set; }
        public string JournalVariableName { get; set; }
        public Type MemberApplicabilityHandler { get; set; }
        public string ContainerTypes { get; set; }

        /// <summary>The entity type name of a data object class: its [DataEntity] name, else the class name.</summary>
        public static string GetTypeName(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var a = (DataEntityAttribute)GetCustomAttribute(t, typeof(DataEntityAttribute), false);
                if (a != null) return string.IsNullOrEmpty(a.Name) ? t.Name : a.Name;
            }
            return type.Name;
        }

        public static void RegisterDataEntitiesIfGlobal(System.Reflection.Assembly assembly) { }
    }
}

namespace Melmedex.Core.DataModel.ProjectSystem
{
    [Serializable]
    public partial class DataContainerReference
    {
        public DataContainerReference(string name) { Name = name; }
        public string Name { get; private set; }
        public string Type { get { var p = ProjectHolder.Current; return p == null ? null : p.GetContainerType(this); } }
        public override bool Equals(object obj) { return obj is DataContainerReference other && other.Name == Name; }
        public override int GetHashCode() { return Name == null ? 0 : Name.GetHashCode(); }
        public override string ToString() { return Name; }
        public static bool operator ==(DataContainerReference a, DataContainerReference b) { return ReferenceEquals(a, null) ? ReferenceEquals(b, null) : a.Equals(b); }
        public static bool operator !=(DataContainerReference a, DataContainerReference b) { return !(a == b); }
    }

    /// <summary>The key under which an add-in keeps its container objects.</summary>
    public partial class ContainerKey { }

    public partial interface IDataContainer
    {
        string TypeString { get; }
        DataContainerReference ContainerReference { get; set; }
    }

    public partial interface IReadDataModel
    {
        object GetProperty(DataReference entity, string propertyName);
    }
}
