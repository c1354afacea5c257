// Host stand-in: translations of an add-in; texts stay as written.
using System;

namespace Melmedex.Core.Locale
{
    public static class TranslationFile
    {
        public static void LoadTranslation(string module) { }
    }
}
