// Host stand-in: loads an add-in's translation file; there are none here.
namespace Melmedex.Core.Locale
{
    public static class TranslationFile
    {
        public static void LoadTranslation(string name) { }
    }
}
