// Host stand-in: a data object whose properties are the members of a type spec given at creation.
using System;
using System.Collections.Generic;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.DataModel.DataObjects
{
    public class DynamicDataObject : DataObject
    {
        readonly Dictionary<string, object> _values = new Dictionary<string, object>();

        public DynamicDataObject(TypeSpec spec, string name) : this(spec, name, null) { }

        public DynamicDataObject(TypeSpec spec, string name, DataObjectContainer container) : base(name, null)
        {
            Spec = spec;
            if (container != null) container.AddDataObject(this);
        }

        public TypeSpec Spec { get; private set; }

        public override object GetProperty(string name)
        {
            if (!Spec.HasMember(name)) throw new ArgumentException(string.Format("{0} has no property '{1}'.", Name, name));
            object value;
            return _values.TryGetValue(name, out value) ? value : null;
        }

        public override void SetProperty(string name, object value)
        {
            if (!Spec.HasMember(name)) throw new ArgumentException(string.Format("{0} has no property '{1}'.", Name, name));
            _values[name] = value;
        }
    }
}
