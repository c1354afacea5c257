// Host stand-in: the lists of recently used files, by list name (kept for the session).
using System.Collections.Generic;
using System.IO;

namespace Melmedex.UI.Toolkit
{
    public static class RecentlyUsedFilesManager
    {
        static readonly Dictionary<string, List<string>> Lists = new Dictionary<string, List<string>>();

        public static bool AddFile(string file, string listName)
        {
            List<string> list;
            if (!Lists.TryGetValue(listName, out list)) Lists[listName] = list = new List<string>();
            list.Remove(file);
            list.Insert(0, file);
            return true;
        }

        public static string GetLastDirectory(string listName)
        {
            List<string> list;
            return Lists.TryGetValue(listName, out list) && list.Count > 0 ? Path.GetDirectoryName(list[0]) : null;
        }
    }
}
