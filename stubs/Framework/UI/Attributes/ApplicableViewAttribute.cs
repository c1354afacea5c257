// Host stand-in: the view a GUI operation applies to.
using System;

namespace Melmedex.UI.Attributes
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class ApplicableViewAttribute : Attribute
    {
        public ApplicableViewAttribute(string value) { Value = value; }
        public string Value { get; private set; }
    }
}
