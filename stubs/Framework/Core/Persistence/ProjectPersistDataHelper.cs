// Host stand-in: reads and writes the "member-data" text of a stored data object (one name=value per line).
using System.Collections.Generic;
using System.Linq;

namespace Melmedex.Core.Persistence
{
    public static class ProjectPersistDataHelper
    {
        public static IDictionary<string, string> GetDataObjectMembers(IStorageObjectReader storage)
        {
            var members = new Dictionary<string, string>();
            var text = storage == null ? null : storage.TryReadString("member-data");
            if (text == null || !text.Success || string.IsNullOrEmpty(text.ResultObject)) return members;
            foreach (var line in text.ResultObject.Split('\n'))
            {
                int eq = line.IndexOf('=');
                if (eq > 0) members[line.Substring(0, eq)] = line.Substring(eq + 1);
            }
            return members;
        }

        public static string ConvertDictionaryToString(IDictionary<string, string> members)
        {
            return string.Join("\n", members.Select(p => p.Key + "=" + p.Value));
        }
    }
}
