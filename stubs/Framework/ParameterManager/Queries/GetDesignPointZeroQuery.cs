// Host stand-in: design point 0, the design point of the project itself (the base design point).
using Melmedex.Core.Commands;
using Melmedex.Core.DataModel;
using Melmedex.Core.DataModel.ProjectSystem;

namespace Melmedex.ParameterManager.Queries
{
    public static partial class GetDesignPointZeroQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context) { return GetBaseDesignPointQuery.InvokeAndWait(context); }
    }
}
