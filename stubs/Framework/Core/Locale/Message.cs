// Host stand-in: message texts (formatting; translation returns the text itself).
using System.Globalization;

namespace Melmedex.Core.Locale
{
    public static class Message
    {
        public static string Format(string format, params object[] args) { return args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args); }
        public static string MarkAsTranslatable(string text) { return text; }
    }
}
