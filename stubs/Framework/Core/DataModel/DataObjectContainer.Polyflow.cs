// Host stand-in: members part 003 calls.
using System.Collections.Generic;
using System.Reflection;

namespace Melmedex.Core.DataModel.DataObjects
{
    public partial class DataObjectContainer
    {
        public List<Assembly> EntityAssemblies { get; } = new List<Assembly>();

        public string GetTypeString() { return TypeString; }

        /// <summary>True when the object's entity type, or the entity type of one of its base classes, has that name.</summary>
        internal static bool IsOfEntityType(DataObject dataObject, string type)
        {
            for (var t = dataObject.GetType(); t != null && t != typeof(DataObject); t = t.BaseType)
                if (DataEntityAttribute.GetTypeName(t) == type) return true;
            return false;
        }

        /// <summary>The data object of that type and name in this container, or null.</summary>
        public DataObject GetDataObject(TypeNamePair typeName)
        {
            return GetDataObject(new DataIdentifier(ContainerReference == null ? null : ContainerReference.Name, typeName.Type, typeName.Name));
        }

        /// <summary>Data entity types of assembly may be stored in this container too.</summary>
        public void AddEntityTypesFromAssembly(Assembly assembly) { if (!EntityAssemblies.Contains(assembly)) EntityAssemblies.Add(assembly); }

        /// <summary>Publishes "EntitiesCreated" (topic Project) with the running command's context.</summary>
        partial void OnEntityCreated(DataObject dataObject);

        partial void OnEntityCreated(DataObject dataObject)
        {
            // (part 005) members the object left unset take their [Spec] Default, as the host gives them; this runs in the
            // object's base constructor: a getter that needs the rest of the constructor counts as unset, a setter that does is skipped
            foreach (var member in dataObject.GetSpecMembers())
            {
                var type = Commands.CommandManager.MemberType(member);
                var spec = member.GetCustomAttribute<Melmedex.Core.DataSpecs.SpecAttribute>(true);
                if (spec.Default == null || member is System.Reflection.PropertyInfo q && !q.CanWrite) continue;
                object value = null;
                try { value = Commands.CommandManager.GetValue(member, dataObject); } catch (TargetInvocationException) { }
                if (value == null || type.IsValueType && value.Equals(System.Activator.CreateInstance(type)))
                    try { Commands.CommandManager.SetValue(member, dataObject, Commands.ValueConverter.Convert(spec.Default, type)); } catch (TargetInvocationException) { }
            }
            // [Spec] collections the object left null start empty, as the host gives them
            foreach (var member in dataObject.GetSpecMembers())
            {
                var type = Commands.CommandManager.MemberType(member);
                if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(Dictionary<,>) || type.GetGenericTypeDefinition() == typeof(List<>))
                    && !(member is System.Reflection.PropertyInfo p && !p.CanWrite) && Commands.CommandManager.GetValue(member, dataObject) == null)
                    Commands.CommandManager.SetValue(member, dataObject, System.Activator.CreateInstance(type));
            }
            var manager = Events.EventManager.FrameworkInstance;
            var context = Commands.CurrentContext.AsWriteContext;
            if (manager == null || context == null) return;
            var created = new Events.StandardEvent("EntitiesCreated", "Project", "Project");
            created.AddData("CommandContext", context);
            created.AddData("DataReferences", new List<DataReference> { dataObject.GetDataReference() });
            manager.PublishAndWait(created);
        }

        public void SignalModified() { ProjectSystem.ProjectHolder.Current?.SignalModified(ContainerReference); }
        public void SignalRefreshed() { ProjectSystem.ProjectHolder.Current?.SignalRefreshed(ContainerReference); }
        public void SignalOutputsGenerated() { ProjectSystem.ProjectHolder.Current?.SignalOutputsGenerated(ContainerReference); }
        public void SignalUpdated() { SignalOutputsGenerated(); }
    }
}
