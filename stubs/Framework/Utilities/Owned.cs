// Host stand-in: names a handler or resource as owned by a type.
using System;

namespace Melmedex.Utilities
{
    public static class Owned
    {
        public static string By<T>(string name) { return typeof(T).FullName + ":" + name; }
    }
}
