// Host stand-in: combines hash codes.
using System;

namespace Melmedex.Utilities
{
    public static class CombineHashCodes
    {
        public static int Combine(params object[] values)
        {
            unchecked { int h = 17; foreach (var v in values) h = h * 31 + (v == null ? 0 : v.GetHashCode()); return h; }
        }
    }
}
