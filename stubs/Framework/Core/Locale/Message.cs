// Host stand-in: localized message text; the stand-in keeps messages in English and formats them as given.
using System.Reflection;

namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        public static string Format(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }

        public static string FormatWithContext(Assembly context, string message, params object[] args) { return Format(message, args); }
    }
}
