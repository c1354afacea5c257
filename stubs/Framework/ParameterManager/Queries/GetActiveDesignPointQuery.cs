// Host stand-in: the active design point: the base design point (SetBaseDesignPoint switches it).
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
