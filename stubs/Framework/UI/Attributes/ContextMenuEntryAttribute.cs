// Host stand-in: places a GUI operation in the context menu of the component it acts on.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ContextMenuEntryAttribute : Attribute
    {
        public float Priority { get; set; }
        public bool IsDefault { get; set; }
        public string MenuLocationString { get; set; }
    }
}
