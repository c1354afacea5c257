// Host stand-in: localized message text (the stand-in formats the text as given).
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        public static string Format(string format, params object[] args)
        {
            return args == null || args.Length == 0 ? format : string.Format(format, args);
        }
    }
}
