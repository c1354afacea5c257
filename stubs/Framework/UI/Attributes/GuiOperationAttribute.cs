// Host stand-in: marks a GUI operation with the name its menu entry shows.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class GuiOperationAttribute : Attribute
    {
        public GuiOperationAttribute(string name) { Name = name; }
        public string Name { get; private set; }
        public string ImageName { get; set; }
        public bool AllowNestedOperations { get; set; }
        public bool IsNestableOperation { get; set; }
    }
}
