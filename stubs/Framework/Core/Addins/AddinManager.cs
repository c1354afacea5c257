// Host stand-in: the add-ins the host has loaded.
using System.Collections.Generic;

namespace Melmedex.Core.Addins
{
    public class AddinManager
    {
        public static readonly Dictionary<string, AddinBase> Loaded = new Dictionary<string, AddinBase>();

        public AddinBase GetAddin(string name) { AddinBase addin; return Loaded.TryGetValue(name, out addin) ? addin : null; }
    }
}
