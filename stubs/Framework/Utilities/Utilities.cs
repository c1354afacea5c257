// Host stand-in: general environment helpers.
using System;

namespace Melmedex.Utilities
{
    public static class Utilities
    {
        public static bool IsUserOnMelmedexNetwork() { return false; }
    }
}
