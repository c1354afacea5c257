// Host stand-in: loading of an add-in's translations (the stand-in has none).
namespace Melmedex.Core.Locale
{
    public static partial class TranslationFile
    {
        public static void LoadTranslation(string path) { }
    }
}
