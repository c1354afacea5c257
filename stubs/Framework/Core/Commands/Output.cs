// Host stand-in: the static helper that fills an output slot.
namespace Melmedex.Core.Commands
{
    public static partial class Output
    {
        /// <summary>Sets the output to the value when both are there.</summary>
        public static void SetIfNotNull<T>(Output<T> output, T value)
        {
            if (output != null) output.SetIfNotNull(value);
        }
    }
}
