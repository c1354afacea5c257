// Host stand-in: translation of messages; the stand-in keeps them in English and formats them.
using System.Globalization;
using System.Reflection;

namespace Melmedex.Core.Locale
{
    public static class Message
    {
        public static string Format(string message, params object[] args)
        {
            return args == null || args.Length == 0 ? message : string.Format(CultureInfo.CurrentCulture, message, args);
        }

        public static string FormatWithContext(Assembly context, string message, params object[] args) { return Format(message, args); }
    }
}
