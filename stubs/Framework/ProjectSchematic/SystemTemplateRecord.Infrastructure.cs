// Host stand-in: members part 001 calls.
using System.Collections.Generic;

namespace Melmedex.ProjectSchematic
{
    public partial class SystemTemplateRecord
    {
        public Dictionary<string, string> Attributes { get; } = new Dictionary<string, string>();
        public string DisplayName { get { return (string)Get("DisplayName"); } set { Values["DisplayName"] = value; } }
        public string Image { get { return (string)Get("Image"); } set { Values["Image"] = value; } }
        public bool Visible { get { return Get("Visible") as bool? ?? true; } set { Values["Visible"] = value; } }
        public bool ShowInToolboxByDefault { get { return Get("ShowInToolboxByDefault") as bool? ?? true; } set { Values["ShowInToolboxByDefault"] = value; } }
    }
}
