// Host stand-in: whether a parameter's value in a design point is current (the stand-in updates
// design points at once, so it always is).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class IsParameterInDesignPointUpToDateQuery
    {
        public static bool InvokeAndWait(IQueryContext context, DataReference parameter, DataReference designPoint) { return true; }
    }
}
