// Host stand-in: the container type whose selection enables a GUI operation.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ToggleEnablingContainerTypeAttribute : Attribute
    {
        public ToggleEnablingContainerTypeAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }
}
