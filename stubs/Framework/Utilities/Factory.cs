// Host stand-in: the registry of implementations of a service interface, by key.
using System;
using System.Collections.Generic;

namespace Melmedex.Utilities
{
    public static partial class Factory<T>
    {
        public static Dictionary<string, List<Type>> Types { get; } = new Dictionary<string, List<Type>>();

        public static void RegisterType(Type type, string key = "")
        {
            if (!Types.ContainsKey(key)) Types[key] = new List<Type>();
            if (!Types[key].Contains(type)) Types[key].Add(type);
        }
    }
}
