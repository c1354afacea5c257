// Host stand-in: helpers on command outputs.
namespace Melmedex.Core.Commands
{
    public static class Output
    {
        /// <summary>Sets the output when the caller asked for it (non-null).</summary>
        public static void SetIfNotNull<T>(Output<T> output, T value)
        {
            if (output != null) output.Set(value);
        }
    }
}
