// Host stand-in: copies the data objects of a container into another (a duplicated component): each
// object's [Spec] values go onto the target's object of the same type and name, made when missing.
using System;
using System.Collections.Generic;
using System.Linq;
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.Core.DataModel.DataObjects
{
    public class StandardDataObjectReplicator
    {
        readonly DataObjectContainer _source;
        readonly DataObjectContainer _target;

        public StandardDataObjectReplicator(DataObjectContainer source, DataObjectContainer target, Project project)
        {
            _source = source;
            _target = target;
        }

        public void LockAndReplicateAll(IFullContext context, IDictionary<DataContainerReference, DataContainerReference> upstreamContainerMap)
        {
            using (context.ContainerReadLock(_source.ContainerReference))
            using (context.ContainerWriteLock(_target.ContainerReference))
            {
                foreach (var original in _source.GetAllDataObjects().ToList())
                {
                    var copy = _target.GetAllDataObjects().FirstOrDefault(o => o.GetType() == original.GetType() && o.Name == original.Name)
                               ?? Create(original);
                    if (copy == null) continue;
                    foreach (var member in original.GetSpecMembers())
                    {
                        if (member is System.Reflection.PropertyInfo p && !p.CanWrite) continue;
                        CommandManager.SetValue(member, copy, Remap(CommandManager.GetValue(member, original), upstreamContainerMap));
                    }
                }
            }
        }

        DataObject Create(DataObject original)
        {
            var type = original.GetType();
            var withName = type.GetConstructor(new[] { typeof(string), typeof(DataObjectContainer) });
            if (withName != null) return (DataObject)withName.Invoke(new object[] { original.Name, _target });
            var withContainer = type.GetConstructor(new[] { typeof(DataObjectContainer) });
            return withContainer == null ? null : (DataObject)withContainer.Invoke(new object[] { _target });
        }

        // references into the source container point into the target, upstream containers through the map
        object Remap(object value, IDictionary<DataContainerReference, DataContainerReference> map)
        {
            var reference = value as DataReference;
            if (reference == null) return value;
            DataContainerReference container = reference.Container;
            if (container == _source.ContainerReference) container = _target.ContainerReference;
            else if (map != null && container != null && map.ContainsKey(container)) container = map[container];
            return container == reference.Container ? reference : new DataReference(container, reference.Type, reference.Name);
        }
    }
}
