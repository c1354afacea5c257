// Host stand-in: converts persisted maps and lists to and from their stored text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Melmedex.Core.Persistence
{
    public static class ProjectPersistDataHelper
    {
        private const string Pair = "$$", KeyValue = "::";

        public static string ConvertDictionaryToString(IDictionary map)
        {
            var parts = new List<string>();
            foreach (DictionaryEntry e in map) parts.Add(e.Key + KeyValue + e.Value);
            return string.Join(Pair, parts);
        }

        public static IOrderedDictionary ConvertStringToDictionary(string text)
        {
            var map = new OrderedDictionary();
            foreach (var part in (text ?? string.Empty).Split(new[] { Pair }, StringSplitOptions.RemoveEmptyEntries))
            {
                int i = part.IndexOf(KeyValue, StringComparison.Ordinal);
                if (i >= 0) map[part.Substring(0, i)] = part.Substring(i + KeyValue.Length);
            }
            return map;
        }

        public static string ConvertListToString(IEnumerable list) { var parts = new List<string>(); foreach (var o in list) parts.Add(o.ToString()); return string.Join(Pair, parts); }
        public static IList ConvertStringToList(string text) { return new ArrayList((text ?? string.Empty).Split(new[] { Pair }, StringSplitOptions.RemoveEmptyEntries)); }

        /// <summary>The stored data objects of an entity type in a container's storage.</summary>
        public static IEnumerable<IStorageObjectWriter> GetDataObjectsByType(IStorageObjectWriter containerStorage, string entityType)
        {
            foreach (var o in containerStorage.Objects)
                if (o.Name == "Object" && (o.SubName ?? string.Empty).Contains("/" + entityType + ":")) yield return o;
        }

        /// <summary>The member values of a stored data object.</summary>
        public static IDictionary<string, string> GetDataObjectMembers(StorageObject storage)
        {
            var members = new Dictionary<string, string>();
            if (storage != null) foreach (var key in storage.Keys) members[key] = storage.TryReadString(key);
            return members;
        }
    }
}
