// Host stand-in: members part 002 calls.
namespace Melmedex.Core.Locale
{
    public static partial class Message
    {
        /// <summary>Marks a text for translation; the text itself is returned.</summary>
        public static string MarkAsTranslatable(string text) { return text; }
    }
}
