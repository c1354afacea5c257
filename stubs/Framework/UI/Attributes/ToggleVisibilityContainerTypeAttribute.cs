// Host stand-in: the container type whose selection shows a GUI operation.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ToggleVisibilityContainerTypeAttribute : Attribute
    {
        public ToggleVisibilityContainerTypeAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }
}
