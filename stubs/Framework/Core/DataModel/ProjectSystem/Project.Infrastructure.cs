// Host stand-in: members part 001 calls: change signals (kept as times), specs of entities, and the project's events and status.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Melmedex.Core.DataModel.DataObjects;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.ProjectSystem
{
    public partial class Project
    {
        private readonly Dictionary<DataContainerReference, long> modificationTimes = new Dictionary<DataContainerReference, long>();
        private readonly Dictionary<DataContainerReference, long> outputsGeneratedTimes = new Dictionary<DataContainerReference, long>();

        public ProjectEventSource EventSource { get; } = new ProjectEventSource();

        public ProjectStatus Status { get; } = new ProjectStatus();

        public void SignalModified(DataContainerReference container) { modificationTimes[container] = DateTime.UtcNow.Ticks; _modified.Add(container); }

        public void SignalModified(DataContainerReference container, SpecUsage changeType) { SignalModified(container); }

        public void SignalRefreshed(DataContainerReference container) { modificationTimes[container] = DateTime.UtcNow.Ticks; Touch(container); }

        public void SignalRefreshed(DataContainerReference container, IEnumerable<DataContainerReference> refreshedContainers) { SignalRefreshed(container); }

        public void SignalOutputsGenerated(DataContainerReference container) { outputsGeneratedTimes[container] = DateTime.UtcNow.Ticks; Touch(container); _modified.Remove(container); }

        public void SignalOutputsPartiallyGenerated(DataContainerReference container, IEnumerable<string> transferTypes) { SignalOutputsGenerated(container); }

        public void SignalOutputsReset(DataContainerReference container) { outputsGeneratedTimes.Remove(container); }

        public long GetLastModificationTime(DataContainerReference container) { long t; return modificationTimes.TryGetValue(container, out t) ? t : 0; }

        public long GetOutputsLastGeneratedTime(DataContainerReference container) { long t; return outputsGeneratedTimes.TryGetValue(container, out t) ? t : 0; }

        /// <summary>When each upstream container last generated outputs; the stand-in schematic has no links, so none.</summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<DataContainerReference, long> GetOutputsGeneratedTimesFromLastUpdate(DataContainerReference container)
        {
            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<DataContainerReference, long>(new Dictionary<DataContainerReference, long>());
        }

        public bool Implements<T>(DataReference reference) where T : class { return TryBind<T>(reference) != null; }

        /// <summary>The values of the [Spec] members of a data object, by name.</summary>
        public Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object> GetProperties(DataReference reference)
        {
            var dataObject = (DataObject)Bind(reference);
            return new Melmedex.Utilities.Collections.ReadOnlyDictionary<string, object>(dataObject.GetSpecMembers().ToDictionary(m => m.Name, m => dataObject.GetProperty(m.Name)));
        }

        /// <summary>The spec of a data object's type, made from its [Spec] members.</summary>
        public TypeSpec GetTypeSpec(DataReference reference)
        {
            var dataObject = TryBind(reference) as DataObject;
            if (dataObject == null) return null;
            var typeSpec = new TypeSpec(reference.Type);
            foreach (var member in dataObject.GetSpecMembers())
            {
                var attribute = member.GetCustomAttribute<SpecAttribute>(true);
                var type = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                typeSpec.AddMember(new DataSpec(member.Name, type) { Label = attribute.Label, Exposure = attribute.Exposure, Access = attribute.Access, Usage = attribute.Usage });
            }
            return typeSpec;
        }

        /// <summary>The containers made by an add-in: those of the container types its name starts.</summary>
        public IEnumerable<DataContainerReference> GetContainersByAddin(string addinName)
        {
            return GetContainers().Where(c => (GetContainerType(c) ?? "").StartsWith(addinName, StringComparison.Ordinal));
        }
    }
}
