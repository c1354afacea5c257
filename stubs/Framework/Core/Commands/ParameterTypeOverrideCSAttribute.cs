// Host stand-in: the attribute giving the C# type the generated members use for a parameter.
using System;

namespace Melmedex.Core.Commands
{
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public partial class ParameterTypeOverrideCSAttribute : Attribute
    {
        public ParameterTypeOverrideCSAttribute(string typeName) { TypeName = typeName; }
        public string TypeName { get; private set; }
    }
}
