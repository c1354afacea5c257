// Host stand-in: what an add-in stored about a running task under its key; the stand-in keeps it in memory.
using System.Collections.Generic;
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Queries
{
    public static partial class GetAddinTaskInformationQuery
    {
        private static readonly Dictionary<string, Dictionary<string, string>> information = new Dictionary<string, Dictionary<string, string>>();

        public static Dictionary<string, string> InvokeAndWait(IQueryContext context, string key)
        {
            Dictionary<string, string> value;
            if (!information.TryGetValue(key ?? string.Empty, out value)) information[key ?? string.Empty] = value = new Dictionary<string, string>();
            return value;
        }
    }
}
