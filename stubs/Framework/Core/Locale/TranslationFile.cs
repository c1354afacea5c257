// Host stand-in: loads the translations of a module; the stand-in keeps messages in English.
namespace Melmedex.Core.Locale
{
    public static class TranslationFile
    {
        public static void LoadTranslation(string module) { }
    }
}
