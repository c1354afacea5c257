// Host stand-in: user options of the UI.
using System;

namespace Melmedex.UI
{
    public static class OptionsHelper
    {
        public static bool UseProjectUnit { get; set; }
        public static string GetDisplayString(object value) { return value == null ? string.Empty : value.ToString(); }
    }
}
