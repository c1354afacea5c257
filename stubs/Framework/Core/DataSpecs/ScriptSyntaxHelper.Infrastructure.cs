// Host stand-in: members part 001 calls.
using System.Collections;
using System.Collections.Specialized;

namespace Melmedex.Core.DataSpecs
{
    public static partial class ScriptSyntaxHelper
    {
        /// <summary>Writes any dictionary in script syntax, its entries in their order.</summary>
        public static string ConvertDictionaryToString(IDictionary dictionary)
        {
            var ordered = new OrderedDictionary();
            foreach (DictionaryEntry entry in dictionary) ordered.Add(entry.Key, entry.Value);
            return ConvertDictionaryToString(ordered);
        }
    }
}
