// Host stand-in: members part 003 calls.
using System;
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public abstract partial class TemplateRecord<T>
    {
        public T SetAttribute(string name, object value) { Values["Attribute:" + name] = value; return (T)this; }
    }
}
