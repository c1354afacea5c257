// Host stand-in: formats (and would translate) the add-ins' user messages; no translation here.
using System.Globalization;

namespace Melmedex.Core.Locale
{
    public static class Message
    {
        public static string Format(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(CultureInfo.CurrentCulture, format, args);
        }
    }
}
