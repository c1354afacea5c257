// Host stand-in: helpers of command outputs.
namespace Melmedex.Core.Commands
{
    public static class Output
    {
        /// <summary>Sets the output unless the value is null.</summary>
        public static void SetIfNotNull<T>(Output<T> output, T value)
        {
            if (value != null) output.Set(value);
        }
    }
}
