// Host stand-in: names the data entity type of a class.
using System;

namespace Melmedex.Core.DataSpecs
{
    [AttributeUsage(AttributeTargets.Class)]
    public partial class TypeSpecAttribute : Attribute
    {
        public string Label { get; set; }

        /// <summary>The entity type name of a class, as its [DataEntity] names it.</summary>
        public static string GetTypeString(Type type) { return Melmedex.Core.DataModel.DataEntityAttribute.GetTypeName(type); }
    }
}
