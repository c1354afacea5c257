// Host stand-in: the attribute marking a class whose instances are stored as values of data-object properties.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public partial class TypeSpecAttribute : Attribute
    {
        public TypeSpecAttribute() { }
        public TypeSpecAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public ExposureLevel Exposure { get; set; }
    }
}
