// Host stand-in: when and where a GUI operation shows.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class VisibilityAttribute : Attribute
    {
        public VisibilityAttribute(AttributeOptions options) { Options = options; }
        public AttributeOptions Options { get; private set; }
    }
}
