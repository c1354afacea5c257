// Host stand-in: members part 003 calls.
using System;
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public abstract partial class TemplateRecord<T>
    {
        public T SetAttribute(string name, object value) { Values["Attribute:" + name] = value; return (T)this; }
        public T SetWillBeUpdatedViaRsmQueryName(Type query) { Values["WillBeUpdatedViaRsmQuery"] = query; return (T)this; }
        public T SetGetEnvironmentForRsmDpUpdateQueryName(Type query) { Values["GetEnvironmentForRsmDpUpdateQuery"] = query; return (T)this; }
    }
}
