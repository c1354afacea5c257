// Host stand-in: places a GUI operation in the context menu at a priority.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ContextMenuAttribute : Attribute
    {
        public float Priority { get; set; }
        public string MenuLocationString { get; set; }
    }
}
