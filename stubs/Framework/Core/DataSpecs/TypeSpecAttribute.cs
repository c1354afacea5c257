// Host stand-in: the attribute marking a class whose instances are stored as values of data-object properties; it also names a class's entity type.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public partial class TypeSpecAttribute : Attribute
    {
        public TypeSpecAttribute() { }
        public TypeSpecAttribute(string name) { Name = name; }
        public string Name { get; set; }
        public string Label { get; set; }
        public ExposureLevel Exposure { get; set; }

        /// <summary>The entity type name of a class, as its [DataEntity] names it.</summary>
        public static string GetTypeString(Type type) { return Melmedex.Core.DataModel.DataEntityAttribute.GetTypeName(type); }
    }
}
