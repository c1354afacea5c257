// Host stand-in: desktop window calls (no windows headless).
using System;

namespace Melmedex.UI.Toolkit
{
    public static class GlobalAPI
    {
        public static void CloseWindow(IntPtr handle) { }
    }
}
