// Host stand-in: the specification of one member: its name, type, label, exposure and access.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.DataSpecs
{
    public partial class DataSpec
    {
        public DataSpec(string name, Type dataType) { Name = name; DataType = dataType; }
        public string Name { get; private set; }
        public Type DataType { get; private set; }
        public string Label { get; set; }
        public ExposureLevel Exposure { get; set; }
        public SpecAccess Access { get; set; }
        public SpecUsage Usage { get; set; }
        public bool IsLeafType { get { return DataType == null || DataType.IsPrimitive || DataType == typeof(string) || DataType.IsEnum; } }
        public List<SpecExtensionAttribute> ExtensionAttributes { get; } = new List<SpecExtensionAttribute>();
        public DataSpec Clone() { return (DataSpec)MemberwiseClone(); }
        public IEnumerable<T> GetExtensionAttributes<T>() where T : SpecExtensionAttribute { return ExtensionAttributes.OfType<T>(); }
    }
}
