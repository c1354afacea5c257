// Host stand-in: message texts of the system (not translated).
using System;

namespace Melmedex.Core.Locale
{
    public static class SystemMessage
    {
        public static string Format(string format, params object[] args) { return Message.Format(format, args); }
    }
}
