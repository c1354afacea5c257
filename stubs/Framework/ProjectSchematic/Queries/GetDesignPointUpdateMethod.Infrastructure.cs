// Host stand-in: members part 001 calls.
using Melmedex.Core.Commands;

namespace Melmedex.ProjectSchematic.Queries
{
    public partial class GetDesignPointUpdateMethod
    {
        /// <summary>Whether design points are updated here in the foreground ("Local").</summary>
        public static bool IsForeground(IQueryContext context) { return InvokeAndWait(context) == "Local"; }
    }
}
