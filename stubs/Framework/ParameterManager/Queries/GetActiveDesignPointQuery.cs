// Host stand-in: the active design point; the stand-in has one, design point 0.
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetActiveDesignPointQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context) { return GetDesignPointZeroQuery.InvokeAndWait(context); }
        public static DataReference InvokeAndWait() { return InvokeAndWait(CurrentContext.AsQueryContext); }
    }
}
