// Host stand-in: converts persisted maps and lists to and from their stored script-syntax text, and reads the "member-data" of stored data objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Melmedex.Core.DataSpecs;

namespace Melmedex.Core.Persistence
{
    public static class ProjectPersistDataHelper
    {
        public static string ConvertDictionaryToString(IDictionary map)
        {
            var ordered = new OrderedDictionary();
            foreach (DictionaryEntry e in map) ordered[e.Key] = e.Value;
            return ScriptSyntaxHelper.ConvertDictionaryToString(ordered);
        }

        public static IOrderedDictionary ConvertStringToDictionary(string text)
        {
            return string.IsNullOrEmpty(text) ? new OrderedDictionary() : ScriptSyntaxHelper.ConvertStringToDictionary(text);
        }

        public static string ConvertListToString(IEnumerable list) { return ScriptSyntaxHelper.ConvertListToString(list.Cast<object>().ToList(), false); }

        public static IList ConvertStringToList(string text) { return string.IsNullOrEmpty(text) ? new ArrayList() : ScriptSyntaxHelper.ConvertStringToList(text); }

        /// <summary>The stored data objects of an entity type in a container's storage.</summary>
        public static IEnumerable<IStorageObjectWriter> GetDataObjectsByType(IStorageObjectWriter containerStorage, string entityType)
        {
            foreach (var o in containerStorage.Objects)
                if (o.Name == "Object" && (o.SubName ?? string.Empty).Contains("/" + entityType + ":")) yield return o;
        }

        /// <summary>The member values of a stored data object, from its "member-data" text.</summary>
        public static IDictionary<string, string> GetDataObjectMembers(IStorageObjectReader storage)
        {
            var members = new Dictionary<string, string>();
            string text = storage == null ? null : storage.TryReadString("member-data");
            foreach (DictionaryEntry e in ConvertStringToDictionary(text)) members[(string)e.Key] = (string)e.Value;
            return members;
        }
    }
}
