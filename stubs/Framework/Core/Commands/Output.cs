// Host stand-in: helpers on command outputs.
using System;

namespace Melmedex.Core.Commands
{
    public static class Output
    {
        public static void SetIfNotNull<T>(Output<T> output, T value) { if (output != null) output.Set(value); }
    }
}
