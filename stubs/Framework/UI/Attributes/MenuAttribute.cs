// Host stand-in: places a GUI operation in the main menu at a priority.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class MenuAttribute : Attribute
    {
        public float Priority { get; set; }
        public string MenuLocationString { get; set; }
    }
}
