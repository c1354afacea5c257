// Host stand-in: the spec of a parameter-holding data object: a Value of the given type plus named adapter properties.
using System;
using System.Collections.Generic;

namespace Melmedex.Core.DataSpecs
{
    public class ParameterAdapterTypeSpec : TypeSpec
    {
        public ParameterAdapterTypeSpec(Type valueType, object owner) : base("ParameterAdapter")
        {
            ValueType = valueType;
            Owner = owner;
            AddMember(new DataSpec("Value", valueType));
        }

        public Type ValueType { get; private set; }
        public object Owner { get; private set; }
        public Dictionary<string, object> ValueSpecProperties { get; } = new Dictionary<string, object>();

        public void SetValueSpecProperty(string name, object value) { ValueSpecProperties[name] = value; }

        public void DefineAdapterProperty(string name, object spec) { AddMember(new DataSpec(name, spec is DataSpec ? ((DataSpec)spec).DataType : typeof(object))); }
    }
}
