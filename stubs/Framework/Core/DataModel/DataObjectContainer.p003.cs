// Host stand-in: members part 003 calls.
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public List<Assembly> EntityAssemblies { get; } = new List<Assembly>();

        public string GetTypeString() { return TypeString; }

        /// <summary>The data object of that type and name in this container, or null.</summary>
        public DataObject GetDataObject(TypeNamePair typeName)
        {
            return GetDataObject(new DataIdentifier(ContainerReference == null ? null : ContainerReference.Name, typeName.Type, typeName.Name));
        }

        /// <summary>Data entity types of assembly may be stored in this container too.</summary>
        public void AddEntityTypesFromAssembly(Assembly assembly) { if (!EntityAssemblies.Contains(assembly)) EntityAssemblies.Add(assembly); }

        public void SignalModified() { ProjectSystem.ProjectHolder.Current?.SignalModified(ContainerReference); }
        public void SignalRefreshed() { ProjectSystem.ProjectHolder.Current?.SignalRefreshed(ContainerReference); }
        public void SignalOutputsGenerated() { ProjectSystem.ProjectHolder.Current?.SignalOutputsGenerated(ContainerReference); }
        public void SignalUpdated() { SignalOutputsGenerated(); }
    }
}
