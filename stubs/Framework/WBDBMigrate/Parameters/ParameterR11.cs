// Host stand-in: a legacy parameter with named values.
using System;
using System.Collections.Generic;

namespace Melmedex.WBDBMigrate.Parameters
{
    public class ParameterR11
    {
        public Dictionary<string, object> Values { get; } = new Dictionary<string, object>();
        public bool TryGetNamedValue<T>(string name, ref T value)
        {
            object v;
            if (!Values.TryGetValue(name, out v) || !(v is T)) return false;
            value = (T)v;
            return true;
        }
    }
}
